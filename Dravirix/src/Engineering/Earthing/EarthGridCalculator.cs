/*
 * Computes, for an earthing grid, the leakage current and voltage of every included segment, the
 * current through each input impedance, and the impedance seen at each fault point. Calculate
 * drives the work: AllocateResultMatrices sizes the working matrices from the grid's counts.
 * PerformMatrixCalcs4 builds an admittance matrix Y from conductor impedances and a resistance
 * matrix R from soil potential coefficients, inverts I + Y·R, applies the fault current
 * injections, and derives voltages and fault impedances. UpdateSegments then writes the results
 * back into the grid objects. Every matrix uses one row order: included segments in SegmentGroups
 * order, then input impedances. CalculatePotential reads the stored leakage currents, so it only
 * reflects a grid after Calculate has run on it.
 */
namespace Dravirix.Engineering.Earthing {
	using System;
	using Dravirix.Math;
	using Dravirix.Math.Matrix;
	using Dravirix.Diagnostics;
	/// <summary>
	/// Performs the Calculations for an Earthing Grid
	/// </summary>
	public class EarthGridCalculator {
		/// <summary>
		/// Current Grid for Calculations
		/// </summary>
		private EarthGrid myGrid;
		/// <summary>
		/// Returned Segment Group Voltages
		/// </summary>
		private ZMatrix mySegmentVoltages;
		/// <summary>
		/// Returned Segment Group Leakage Currents
		/// </summary>
		private ZMatrix mySegmentLeakageCurrents;
		/// <summary>
		/// Self and Mutual Grid Impedance of Faults
		/// </summary>
		private ZMatrix myFaultImpedances;
		/// <summary>
		/// Main Matrix
		/// </summary>
		private ZMatrix myMainMatrix;
		/// <summary>
		/// Secondary Matrix
		/// </summary>
		private ZMatrix mySecondaryMatrix;
		/// <summary>
		/// y12y22 Inverse Matrix
		/// </summary>
		private ZMatrix myY12Y22Inv;
		/// <summary>
		/// Matrix of Points for y22 inverse
		/// </summary>
		private DMatrix myY12Y22InvPoints;
		/// <summary>
		/// y22 matrix
		/// </summary>
		private ZMatrix myY22;
		/// <summary>
		/// Number of Segments
		/// </summary>
		private int mySegmentCount;
		/// <summary>
		/// Number of Faults
		/// </summary>
		private int myFaultCount;
		/// <summary>
		/// Number of Input Impedance
		/// </summary>
		private int myInputImpedanceCount;
		/// <summary>
		/// Number of Points
		/// </summary>
		private int myPointCount;

		/// <summary>
		/// Creates New Instance
		/// </summary>
		public  EarthGridCalculator() { }

		/// <summary>
		/// Creates New Instance
		/// </summary>
		/// <param name="grid">Grid to be Calculated</param>
		public EarthGridCalculator(EarthGrid grid) {
			// No calculation runs here; Calculate and CalculatePotential throw while the grid is
			// still null.
			myGrid=grid;
		}
		/// <summary>
		/// The Grid to Perform the Calculations with
		/// </summary>
		public EarthGrid Grid {
			get { return myGrid; }
			// Assigning a new grid leaves the matrices of an earlier run in place until the next
			// Calculate reallocates them.
			set { myGrid=value; }
		}
		/// <summary>
		/// Performs the Calculations for the Grid
		/// </summary>
		public void Calculate() {
			if (myGrid == null)
				throw new Exception("Set the Earth Grid before calculating");
			else {
				// The flag is cleared first, so any exception in the steps below leaves the
				// results marked invalid.
				myGrid.CalculationResultsValid = false;
				// The default fault overwrites the first fault entry: it is placed at the first
				// grid point with unit current, so Faults and Points must each hold at least one
				// entry.
				if (myGrid.UseDefaultFault) {
					myGrid.Faults[0].Location=myGrid.Points[0];
					myGrid.Faults[0].FaultCurrent=new Complex(1,0);
				}
				// The order is required: allocation sets the counts every later step loops over,
				// and UpdateSegments reads the matrices that PerformMatrixCalcs4 fills.
				try {
					AllocateResultMatrices();
					PerformMatrixCalcs4();
					UpdateSegments();
					myGrid.CalculationResultsValid = true;
				}
				catch (Exception ex) {
					throw ex;
				}
			}
		}
		/// <summary>
		/// Calculates the Potential for a Point
		/// </summary>
		/// <param name="point">Point to Calculate Potential Rise</param>
		/// <returns>Potential Rise</returns>
		public Complex CalculatePotential(Point3 point)
		{
		    if(myGrid == null)
		    {
		        throw new Exception("Set the Earth Grid before calculating");
		    }
		    // Sums, over every included and uncovered segment, that segment's potential
		    // coefficient at the point times its stored leakage current.
		    var potential = new Complex(0,0);
		    foreach(SegmentGroup segGroup in myGrid.SegmentGroups)
		    {
		        if(!segGroup.Covered && segGroup.IncludeInCalcs)
		        {
		            foreach(Segment seg in segGroup.Segments)
		            {
		                // Check we are not trying to calculate the change in potential of the segment where the point is
		                if(seg.NearSegment(point))
		                {
		                    // Close to a conductor the coefficient's logarithm blows up, so the
		                    // segment's own voltage is returned alone, whatever has been summed so
		                    // far.
		                    return seg.SegmentVoltage;
		                }
		                // PotentialCoeff returns a real coefficient, which is cast to Complex; it
		                // throws when the soil model has more than two layers.
		                var pot = (Complex) this.PotentialCoeff(seg,point,myGrid.SoilLayers);
		                potential += pot * seg.LeakageCurrent;
		            }
		        }
		    }
		  
		    // With no included uncovered segments the potential is zero.
		    return potential;
		}
		/// <summary>
		/// Allocates Space in all the Matrices
		/// </summary>
		private void AllocateResultMatrices() {
			Log.WriteLine("Allocating memory for matrices");
			// loads and allocates result matrices
			mySegmentCount = myGrid.SegmentGroups.TotalIncludedSegments();
			myPointCount = myGrid.Points.Count;
			myFaultCount = myGrid.Faults.Count;
			myInputImpedanceCount = myGrid.Impedances.Count;
			// Vectors are N = segments + input impedances long, with impedance rows after the
			// segments; for example, 10 segments and 2 impedances give N = 12, with impedances at
			// rows 10 and 11.
			mySegmentVoltages = new ZMatrix(mySegmentCount + myInputImpedanceCount,1);
			mySegmentLeakageCurrents = new ZMatrix(mySegmentCount + myInputImpedanceCount,1);
			myFaultImpedances = new ZMatrix(myFaultCount,1);
			myMainMatrix = new ZMatrix(mySegmentCount + myInputImpedanceCount,mySegmentCount + myInputImpedanceCount);
			mySecondaryMatrix = new ZMatrix(mySegmentCount + myInputImpedanceCount,mySegmentCount + myInputImpedanceCount);
			// Two columns per row, one for each end of the branch; the points matrix holds the
			// grid point number of each end.
			myY12Y22Inv = new ZMatrix(mySegmentCount + myInputImpedanceCount,2);
			myY12Y22InvPoints = new DMatrix(mySegmentCount + myInputImpedanceCount,2);
			// One entry per grid point, addressed by point number minus one, since point numbers
			// are treated as starting at 1 and 0 marks "no point".
			myY22 = new ZMatrix(myPointCount,1);
		}
		/// <summary>
		/// Performs the Matrix Calculations
		/// </summary>
		private void PerformMatrixCalcs4() {
			int i;
			
			// fills matrices
			Log.WriteLine("Performing matrix calculations");
			
			// initialise (0, 0) to (1, pointCount) y22 to 0
			for (i=0;i<myPointCount;i++) {
				// y22 is built up by subtraction in CalcAdmittance, so every entry has to start at
				// zero.
				myY22[i,0] = new Complex(0,0);
			}
			Log.Indent();
			Log.WriteLine("Calculating admittance matrix");
			CalcAdmittance(myMainMatrix, myY12Y22Inv, myY12Y22InvPoints, myY22);	// leaves YmainMatrix holding Y

			Log.Unindent();
			Log.Indent();
			Log.WriteLine("Calculating resistance matrix");
			// R is left in the secondary matrix and is read again later by MatMult4 to turn
			// currents into segment voltages.
			ConstructResistMat3(mySecondaryMatrix);	// Create resistance Matrix, leaving it in the secondary matrix
			Log.Unindent();
			Log.Indent();
			Log.WriteLine("Multiplying matrices");
			// The main matrix now holds Y·R.
			myMainMatrix *= mySecondaryMatrix;
			Log.Unindent();
			// Adding the identity forms I + Y·R, the matrix that relates the injected currents to
			// the leakage currents.
			for (i=0;i<mySegmentCount + myInputImpedanceCount;i++) {	// add 1 to the diagonal elements
				myMainMatrix[i,i] = new Complex(1,0) + myMainMatrix[i,i];
			}
			Log.Indent();
			Log.WriteLine("Inverting matrix");
			myMainMatrix = myMainMatrix.Invert();
			Log.Unindent();
			Log.Indent();
			Log.WriteLine("Calculating leakage current matrix");

			// Multiplies the inverse by the fault injection vector, leaving the leakage currents
			// in mySegmentLeakageCurrents.
			FinalMatMult2();

			// Only segment rows are negated; input impedance rows keep the sign produced by the
			// solve.
			for (i=0;i<mySegmentCount;i++) {
				mySegmentLeakageCurrents[i,0] = -mySegmentLeakageCurrents[i, 0];
			}
			Log.Unindent();
			Log.Indent();
			Log.WriteLine("Calculating segment voltages");
			// Segment voltages are R times leakage over the segment rows and columns only; the
			// input impedance entries of the voltage vector are not written here.
			MatMult4(mySegmentCount, mySegmentCount);

			Log.Unindent();
			Log.Indent();
			Log.WriteLine("Calculating fault impedances");
			GridImped4(myY22, myY12Y22Inv, myY12Y22InvPoints, mySegmentVoltages, myFaultImpedances);
			Log.Unindent();
		}

		/// <summary>
		/// Calculates the Matrix of Admittance
		/// </summary>
		/// <param name="admittanceMatrix">Returned Admittance Matrix</param>
		/// <param name="y12Y22Inv">Returned Y12 Y22 Inverse Matrix</param>
		/// <param name="y12Y22InvPoints">Returned Y12 Y22 Inverse Matrix Points used by each element</param>
		/// <param name="y22">Returned Y22</param>
		private void CalcAdmittance(ZMatrix admittanceMatrix, ZMatrix y12Y22Inv, DMatrix y12Y22InvPoints, ZMatrix y22) {
			int i,j;
			// For each row, y12 holds the admittance of each half of the branch toward its end
			// point.
			ZMatrix y12 = new ZMatrix(mySegmentCount + myInputImpedanceCount,2);		// Mutual Impedance between current injection and source
			// Point numbers are stored in a double matrix and cast back to int wherever they are
			// read.
			DMatrix y12Points = new DMatrix(mySegmentCount + myInputImpedanceCount,2);
			int segIndex = 0;
			
			foreach(SegmentGroup segGroup in myGrid.SegmentGroups) {
				if(segGroup.IncludeInCalcs) {
					foreach(Segment seg in segGroup.Segments) {
						// Incremented before use, so the row is segIndex-1; after the loop
						// segIndex equals the number of included segments, which is the first
						// input impedance row. Covered groups are included here as long as
						// IncludeInCalcs is set.
						segIndex++;
						Point3 centre;
						double halfLength;
						double grnd;
						int[] pI = new int[2];
						
						centre = seg.Centre;
						// Each half of the segment is modelled as its own branch to one end point,
						// so half the length is used.
						halfLength = seg.Length/2;
						// Find Admittance Terminal Contributions
						y12Points[segIndex-1,0] = pI[0] = myGrid.Points.GetPointNumber(seg.Start);
						y12Points[segIndex-1,1] = pI[1] = myGrid.Points.GetPointNumber(seg.End);
						/*		Find Ground Depth for Admittance Terminal Contributions
						 *		for Igs :
						 * 			Requires an average depth over the length of the Conductor
						 * 			This can be achieved by averaging the depth at each end.
						 */
						for(j=0;j<2;j++) {
							// The height is averaged from the centre to the matching end; for
							// example, start Z 0.5 and end Z 1.0 give centre 0.75, so grnd is
							// 0.625 for j = 0 and 0.875 for j = 1.
							if (j==0)
								grnd = ((centre.Z+seg.Start.Z)*0.5); // average height of segment (Get averge over length of segment where ln(a) = -infinity if a = 0)
							else
								grnd = ((centre.Z+seg.End.Z)*0.5); // average height of segment (Get averge over length of segment where ln(a) = -infinity if a = 0)
							// The internal term uses the group's EquivRadius, while the external
							// term below uses its OuterRadius.
							Complex impedance = InternalImped(halfLength, segGroup.EquivRadius, myGrid.SystemFrequency, segGroup.Material.Conductivity);
							// ExternalImped takes the square root of 2·r·d and a logarithm of it,
							// so the inductive part is only added for a positive height.
							if (grnd>0)
								impedance += new Complex(0,ExternalImped(halfLength, segGroup.OuterRadius, myGrid.SystemFrequency, grnd));
							// The impedance is turned into a negated admittance, -1/Z.
							impedance = (Complex)(-1)/impedance;
							
							y12[segIndex-1, j] = impedance;
							// y22 at the end point receives minus that value, +1/Z, so each y22
							// entry becomes the sum of the half-branch admittances meeting at the
							// point.
							Complex tempvar = y22[pI[j]-1,0];
							tempvar -= impedance;
							y22[pI[j]-1,0] = tempvar;
						}
					}
				}
			}
			// An input impedance takes one row with a single end at its location; its second
			// column is marked point 0 and given zero admittance.
			foreach(InputImpedance ipImped in myGrid.Impedances) {
				int[] pI = new int[2];
				pI[0] = myGrid.Points.GetPointNumber(ipImped.Location);

				y12Points[segIndex,0] = pI[0];
				// The Globals.SHORTADMIT constants serve as the admittance that ties the impedance
				// row to its point.
				Complex impedance = new Complex(Globals.SHORTADMITReal, Globals.SHORTADMITImag);
				y12[segIndex,0] = impedance;
				y12Points[segIndex,1] = 0;
				Complex tempvar = new Complex(0,0);
				y12[segIndex,1] = tempvar;
				tempvar = y22[pI[0]-1,0];
				tempvar -= impedance;
				y22[pI[0]-1,0] = tempvar;
				// Incremented after use here, because segIndex already points at the next free row
				// once the segment loop finishes.
				segIndex++;
			}
			// Calculate Admittance Matrix
			for(i=0;i<mySegmentCount+myInputImpedanceCount;i++) {
				for(j=0;j<2;j++) {
					Complex tempvar=new Complex(0,0);

					int pNum = (int)y12Points[i,j];
					y12Y22InvPoints[i,j] = pNum;
					if(pNum == 0) {
						y12Y22Inv[i,j] = tempvar;
					}
					else {
						tempvar = y12[i,j];
						tempvar /= y22[pNum-1,0];
						y12Y22Inv[i,j] = tempvar;
					}
				}
			}
			for(i=0;i<(mySegmentCount+myInputImpedanceCount);i++) {	// Add the terms together
				for(j = 0;j<mySegmentCount+myInputImpedanceCount;j++) {
					// Each entry is minus the sum, over end points the two rows share, of
					// y12Y22Inv of row i times y12 of row j.
					admittanceMatrix[i,j] = new Complex(-1,0) * RowMult2(y12Y22Inv, y12Y22InvPoints, i, y12, y12Points, j);
				}
				// The diagonal then subtracts both of the row's own half admittances; because they
				// are stored negated, this adds 1/Z of each half.
				Complex tempvar = admittanceMatrix[i,i];
				Complex tempvar3 = y12[i,0];
				tempvar -= tempvar3;
				tempvar3 = y12[i,1];
				tempvar -= tempvar3;
				admittanceMatrix[i,i] = tempvar;
			}
		}

		/// <summary>
		/// Multiplies 1 row by 1 column of a matrix
		/// </summary>
		private Complex RowMult2(ZMatrix Y12Y22Inv, DMatrix Y12Y22InvPoints, int Row, ZMatrix Y12, DMatrix Y12Points, int Col) {
			// Row and Col both index rows of the branch tables, and a product counts only where an
			// end of Row and an end of Col share a point number. For example, with ends (3,4) and
			// (4,7), only k=1 and j=0 match, giving Y12Y22Inv[Row,1]·Y12[Col,0]. Point 0 can match
			// point 0, but the zero entries of Y12Y22Inv at those ends add nothing.
			int i,j,k;
			Complex rc = new Complex(0,0);
			for(k=0;k<=1;k++) {
				i = (int)Y12Y22InvPoints[Row,k];
				for(j=0;j<=1;j++) {
					int k1 = (int)Y12Points[Col,j];
					if(i == k1) {
						Complex mult = Y12Y22Inv[Row,k] * Y12[Col,j];
						rc += mult;
					}
				}
			}
			return rc;
		}

		/// <summary>
		/// Constructs the Resistance Matrix
		/// </summary>
		/// <param name="resist">Returned Resistance Matrix</param>
		private void ConstructResistMat3(ZMatrix resist) {
			double resistsqrd = Math.Pow(myGrid.SegmentGroups.TotalIncludedSegments(),2);
			// Both indices follow the same walk of included segments as CalcAdmittance, so R lines
			// up with Y row for row.
			int seg1Index = 0;
			int seg2Index = 0;
			foreach (SegmentGroup segGroup in myGrid.SegmentGroups) {
				if (segGroup.IncludeInCalcs) {
					// For a covered group the diagonal is Globals.Infinity and the off-diagonals
					// are zero, which removes its soil coupling. Otherwise the diagonal is the
					// average potential of the segment on itself at the group's outer radius.
					foreach (Segment seg1 in segGroup.Segments) {
						// On surface of seg
						if (segGroup.Covered)
							resist[seg1Index, seg1Index] = new Complex(Globals.Infinity,0);
						else
							resist[seg1Index, seg1Index] = (Complex)AveragePot(seg1, seg1, segGroup.OuterRadius);		// Element form diagonal

						// Reset for every seg1, so that the inner walk rebuilds the same
						// numbering.
						seg2Index = 0;
						foreach (SegmentGroup segGroup2 in myGrid.SegmentGroups) {
							if (segGroup2.IncludeInCalcs) {
								foreach (Segment seg2 in segGroup2.Segments) {
									if (seg1Index != seg2Index) {
										if (segGroup.Covered || segGroup2.Covered) {
											resist[seg1Index, seg2Index] = new Complex(0,0);
										}
										else if (SegmentIsConnected(seg1, seg2)) {
											// Connected pairs use AveragePot, which is computed
											// once for the upper triangle and mirrored. The
											// mirrored entry already exists because its row was
											// filled on an earlier pass of the outer loop.
											if (seg1Index < seg2Index)
												resist[seg1Index, seg2Index] = (Complex)AveragePot(seg1, seg2, segGroup2.OuterRadius);
											else
												resist[seg1Index, seg2Index] = resist[seg2Index, seg1Index];
										}
										else {
											// Pairs that are not connected use seg1's potential
											// coefficient at seg2's centre, again computed for the
											// upper triangle only and mirrored.
											if (seg1Index < seg2Index) {
												var pCoef = PotentialCoeff(seg1, seg2.Centre, myGrid.SoilLayers);
												resist[seg1Index, seg2Index] = new Complex(pCoef,0);
											}
											else
												resist[seg1Index, seg2Index] = resist[seg2Index, seg1Index];
										}
									}
									// Advances for every included segment, the diagonal one
									// included, so that the column always matches the segment's
									// row number.
									seg2Index++;
								}
							}
						}
						seg1Index++;
					}
				}
			}

			// Input impedance rows and columns start right after the segments.
			int ipimpedIndex = mySegmentCount;
			foreach(InputImpedance ipImped in myGrid.Impedances) {
				// Clearing the row and the column leaves each impedance coupled to nothing through
				// R, with its own impedance on the diagonal; for example, with 10 segments the
				// first impedance has only entry [10,10] set.
				for (int k = 0; k<mySegmentCount+myInputImpedanceCount;k++) {
					resist[ipimpedIndex, k] = new Complex(0,0);
					resist[k, ipimpedIndex] = new Complex(0,0);
				}
				resist[ipimpedIndex, ipimpedIndex] = ipImped.Impedance;
				ipimpedIndex++;
			}
		}
		/// <summary>
		/// Averages the Potential of one segment on another
		/// </summary>
		private double AveragePot(Segment seg1, Segment seg2, double radius) {
			// Find dummy conductors
			Segment norm, con;
			Point3 newCentre, point;
			// A reversed copy of seg2, used where the dummies have to be built from seg2's end
			// instead of its start.
			Segment flipSeg = new Segment(new Point3(seg2.End), new Point3(seg2.Start));
			newCentre = (seg2.Start + seg2.End) * 0.5;
			// For distinct segments that share an end, the dummies are oriented so that the shared
			// end is the start of the template passed to ConDummy.
			if(SegmentIsConnected(seg1, seg2) && !ReferenceEquals(seg1, seg2)) {
				if(seg2.Start.Equals(seg1.Start) || seg2.Start.Equals(seg1.End)) {
					con = ConDummy(radius, seg2);
					norm = NormDummy(newCentre, seg2); 
				}
				else {
					norm = NormDummy(newCentre, flipSeg);
					con = ConDummy(radius, flipSeg);
				}
			}
			else {
				// A segment paired with itself, or with one it does not touch, gets two NormDummy
				// segments from seg2's midpoint, one in each direction.
				norm = NormDummy(newCentre, flipSeg);
				con = NormDummy(newCentre, seg2);
			}
			// On surface of dummy
			OnSurfaceOf(seg1, radius, norm);
			// The evaluation point lies on a cylinder of the given radius around seg1, placed
			// relative to seg2.
			point = OnSurfaceOf(seg1, radius, seg2);
			OnSurfaceOf(seg1, radius, con);

			return PotentialCoeff(seg1, point, myGrid.SoilLayers);
		}
		/// <summary>
		/// Builds the injection vector: for each row end whose point carries a fault, it adds that
		/// end's y12Y22Inv times the fault current. Rows whose ends have no fault stay zero.
		/// </summary>
		private void FinalMatMult2() {
			int j,row;
			var tempSecondary = new ZMatrix(mySegmentCount + myInputImpedanceCount,1);
			for(row=0;row<mySegmentCount + myInputImpedanceCount;row++) {
				Complex temp = new Complex(0,0);
				for(j=0;j<2;j++) {
					Complex mult = myY12Y22Inv[row,j];
					int i12y22 = (int)myY12Y22InvPoints[row,j];
					Complex tempLeakCurr = new Complex(0,0);
					if(i12y22 > 0) {
						// When several faults share a point, only the last one in Faults sets the
						// value, because each match overwrites it.
						foreach (FaultLocation fault in myGrid.Faults) {
							int k = myGrid.Points.GetPointNumber(fault.Location);
							if(i12y22 == k) {
								tempLeakCurr = mult * fault.FaultCurrent;
							}
						}
					}
					temp += tempLeakCurr;
						
				}
				tempSecondary[row,0] = temp;
			}
			// Replaces the leakage vector allocated earlier with the inverse of I + Y·R times the
			// injection vector.
			mySegmentLeakageCurrents = myMainMatrix * tempSecondary;
		}

		/// <summary>
		/// Called with the segment count for both arguments, so the input impedance rows and
		/// columns of R are left out.
		/// </summary>
		private void MatMult4(int rowA, int colA) {
			int i,j;
			for(i=0;i<rowA;i++) {
				mySegmentVoltages[i,0] = new Complex(0,0);
				for(j=0;j<colA;j++) {
					mySegmentVoltages[i,0] += mySecondaryMatrix[i,j] * mySegmentLeakageCurrents[j,0];
				}
			}
		}

		/// <summary>
		/// For each fault at point p, the result starts as 1/Y22[p]. From it is subtracted, for
		/// every segment row with an end at p, y12Y22Inv times that segment's voltage, and the
		/// total is divided by the fault current. With the default fault the current is 1, so the
		/// division does not change the value.
		/// </summary>
		private void GridImped4(ZMatrix Y22, ZMatrix Y12Y22Inv, DMatrix Y12Y22InvPoints, ZMatrix SegVolts, ZMatrix faultImped) {
			// Points method
			for(int faultIndex=0; faultIndex<myGrid.Faults.Count;faultIndex++) {
				FaultLocation f = myGrid.Faults[faultIndex];
				// segIndex holds the fault's point number, which is used 1-based against Y22 and
				// the points table.
				int segIndex=myGrid.Points.GetPointNumber(f.Location);
				Complex sum;
				Complex temp = Y22[segIndex-1,0];
				temp = (Complex)1 / temp;
				faultImped[faultIndex,0] = temp;
				// Only segment rows are visited, so input impedance rows add nothing.
				for (int pointI=0; pointI<mySegmentCount; pointI++) {
					Complex prod = new Complex(0,0);

					// Find the two values
					for(int i=0; i<2; i++) {
						// Is the Node the same as the faults node?
						if ((int)Y12Y22InvPoints[pointI,i] == segIndex) {
							// If both ends of a segment lie at the fault point, the second end's
							// product replaces the first.
							temp = Y12Y22Inv[pointI,i];
							sum = SegVolts[pointI,0];
							prod = temp * sum;
						}
					}
					faultImped[faultIndex,0] = faultImped[faultIndex,0]-prod;
				}
				faultImped[faultIndex,0] = faultImped[faultIndex,0]/f.FaultCurrent;
			}
		}

		/// <summary>
		/// Calculates the Internal Impedances given the length, radius, frequence and conductivity of a circular Conductor
		/// </summary>
		/// <param name="l">Length of Conductor</param>
		/// <param name="r">Radius of Conductor</param>
		/// <param name="f">Frequency of System</param>
		/// <param name="sigma">Conductivity of Conductor</param>
		/// <returns>Internal Impedance</returns>
		private Complex InternalImped(double l, double r, double f, double sigma) {
			// Throws for a zero length, radius or conductivity, since the resistive term divides
			// by r²·sigma.
			if (Math.Abs(l) <= Globals.Tolerance || Math.Abs(r) < Globals.Tolerance || Math.Abs(sigma) < Globals.Tolerance)
				throw new Exception("Segment: Zero parameter in internal impedance");
			// The real part is l/(π·r²·sigma) and the imaginary part is Globals.Mew·l·f/4; for
			// example, l=2, r=0.01 and sigma=1e6 give a real part of 2/314.16 ≈ 0.00637.
			return new Complex((l) / (Math.PI * r * r * sigma), Globals.Mew * l * f/4);
		}

		/// <summary>
		/// Calculates the External Imedance given the length and radius of a conductor, the frequency of the system and the depth of the conductor
		/// </summary>
		/// <param name="l">Length of Conductor</param>
		/// <param name="r">Radius of Conductor</param>
		/// <param name="f">Frequency of System</param>
		/// <param name="d">Depth of Conductor</param>
		/// <returns>Returns External Impedance of a conductor</returns>
		private double ExternalImped(double l, double r, double f, double d) {
			// Uses the equivalent radius sqrt(2·r·d); for example, r=0.01 and d=0.5 give 0.1, and
			// with l=1 the log term is ln 20 ≈ 3.0, so the factor after the subtraction is about
			// 2.0. The caller only passes d > 0.
			double equivRadius = Math.Sqrt(2 * r * d);
			double logTerm = Math.Log(2 * l / equivRadius);
			return Globals.Mew * f * l * (logTerm - 1);
		}
		/// <summary>
		/// Updates the Segment Group Leakage Currents and the Segment Voltages to Represent the Calculations
		/// </summary>
		private void UpdateSegments() {
			// index starts at 1 and is read as index-1, walking the included segments in the same
			// order as the matrices.
			int index = 1;
			foreach(SegmentGroup segGroup in myGrid.SegmentGroups) {
				// Groups without IncludeInCalcs keep the LeakageCurrent they already had, because
				// no value is assigned to them.
				Complex leakage = new Complex(0,0);
				if(segGroup.IncludeInCalcs) {
					foreach(Segment seg in segGroup.Segments) {
						seg.SegmentVoltage=mySegmentVoltages[index-1,0];
						seg.LeakageCurrent=mySegmentLeakageCurrents[index-1,0];
						leakage += mySegmentLeakageCurrents[index-1,0];
						index++;
					}
					segGroup.LeakageCurrent=leakage;
				}
			}
			// Input impedance currents are read from the rows after the segments.
			index=mySegmentCount;
			foreach (InputImpedance ipImped in myGrid.Impedances) {
				ipImped.CalculatedCurrent=mySegmentLeakageCurrents[index,0];
				index++;
			}
			// Fault impedances are written in the order of Faults, which matches the rows of
			// myFaultImpedances.
			for(int i=0;i<myGrid.Faults.Count;i++)
				myGrid.Faults[i].CalculatedImpedance=myFaultImpedances[i,0];
		}
		/// <summary>
		/// Calculates a Point on the surface of the cylinder
		/// </summary>
		/// <param name="S2">Segment that is Intersecting the cylinder</param>
		/// <param name="r">Radius of the Cylinder</param>
		/// <param name="template">Cylinder</param>
		/// <returns>Intersection Point</returns>
		public Point3 OnSurfaceOf(Segment S2, double r, Segment template) {
			Point3 rc;
			Point3 cent1 = template.Centre;
			Point3 diff1, diff2, t, nearest;
			double length;
			// t starts as the normal to both directions; it is zero when they are parallel or
			// either one has zero length.
			diff1 = template.End - template.Start;
			diff2 = S2.End - S2.Start;
			t = diff1.CrossProduct(diff2);

			// For the segment itself, diff2 is nudged by 1 along x, then y, then z, undoing each
			// nudge before the next, until the cross product is non-zero. For another segment, a
			// vector from the template start to an end of S2 is tried first, and then the same
			// nudges.
			if(t.Equals(new Point3(0,0,0))) {	// try 2 more directions
				if(ReferenceEquals(template, S2)) {
					diff2 = new Point3(diff2.X+1,diff2.Y,diff2.Z);
					t = diff1.CrossProduct(diff2);
					if(t.Equals(new Point3(0,0,0))) {
						diff2 = new Point3(diff2.X-1,diff2.Y,diff2.Z);
						diff2 = new Point3(diff2.X, diff2.Y+1, diff2.Z);
						t = diff1.CrossProduct(diff2);
						if(t.Equals(new Point3(0,0,0))) {
							diff2 = new Point3(diff2.X, diff2.Y-1, diff2.Z);
							diff2 = new Point3(diff2.X, diff2.Y, diff2.Z+1);
							t = diff1.CrossProduct(diff2);
						}
					}
				}
				else {
					if(template.Start != S2.End) {
						diff2 = S2.End - template.Start;
					}
					else {
						diff2 = S2.Start - template.Start;
					}
					t = diff1.CrossProduct(diff2);
					if(t.Equals(new Point3(0,0,0))) {
						diff2 = new Point3(diff2.X+1,diff2.Y,diff2.Z);
						t = diff1.CrossProduct(diff2);
					}
					if(t.Equals(new Point3(0,0,0))) {
						diff2 = new Point3(diff2.X-1,diff2.Y,diff2.Z);
						diff2 = new Point3(diff2.X, diff2.Y+1, diff2.Z);
						t = diff1.CrossProduct(diff2);
					}
					if(t.Equals(new Point3(0,0,0))) {
						diff2 = new Point3(diff2.X, diff2.Y-1, diff2.Z);
						diff2 = new Point3(diff2.X, diff2.Y, diff2.Z+1);
						t = diff1.CrossProduct(diff2);
					}
				}
			}
			// Crossing diff1 with the normal and negating gives a vector perpendicular to the
			// template, in the plane the template shares with diff2.
			t = diff1.CrossProduct(t)* -1;

			// Normalised unless it is zero, in which case nearest stays at the template centre.
			length = t.Distance(new Point3(0,0,0));
			if(length != 0.0) {
				length = 1/length;
				t *= length;
			}
			
			// The offset has length r, so nearest lies on the cylinder of radius r around the
			// template's centre.
			t = t * r;
			nearest = cent1 + t;

			/* works out which side the center of the toroid is on... */
			diff1 = nearest - S2.Start;
			length = diff1.Distance(new Point3(0,0,0));
			if(length != 0) {
				length = 1/length;
				diff1 *= length;
			}
			
			length = diff2.Distance(new Point3(0,0,0));
			if(length != 0) {
				length = 1/length;
				diff2 *= length;
			}
			if(diff1.Equals(diff2)) {
				t = diff2;
				length = t.Distance(new Point3(0,0,0));
				if(length != 0) {
					length = 1/length;
					t *= length;
				}
				
				t *= r;
				nearest = cent1 + t;	// rotate around the other side
			}
			rc = nearest;
			return rc;
		}

		private Segment ConDummy(double r, Segment template) {
			// phi is the azimuth of the template's direction and second is its elevation.
			var deltaX = template.End.X - template.Start.X;
			var deltaY = template.End.Y - template.Start.Y;
			var deltaZ = template.End.Z - template.Start.Z;
			double phi;
			// A direction along the y axis gives ±π/2; a zero x and y difference gives phi 0.
			if (deltaX == 0) {
				if (deltaY > 0)
					phi = Math.PI/2;
				else if (deltaY < 0)
					phi = -Math.PI/2;
				else
					phi = 0;
			}
			else
				phi = Math.Atan2(deltaY, deltaX);
			double second;
			var hyp = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
			// A vertical template gets an elevation of ±π/2; a zero-length one falls to -π/2.
			if (hyp == 0)
				second = deltaZ > 0 ? Math.PI/2 : -Math.PI/2;
			else
				second = Math.Atan2(deltaZ, hyp);
			
			// hyp now holds half the template length.
			hyp = template.Length/2;
			// p2 lies past Start along the direction, at half the length plus 2r, and p1 lies
			// behind Start at half the length. For example, (0,0,0)-(4,0,0) with r=0.1 gives p2
			// (2.2,0,0) and p1 (-2,0,0), a segment of length 4.2 running back toward p1.
			double newX = template.Start.X + (hyp+2*r)*Math.Cos(second)*Math.Cos(phi);
			double newY = template.Start.Y + (hyp+2*r)*Math.Cos(second)*Math.Sin(phi);
			double newZ = template.Start.Z + (hyp+2*r)*Math.Sin(second);
			Point3 p2 = new Point3(newX, newY, newZ);
			newX = template.Start.X - hyp * Math.Cos(second) * Math.Cos(phi);
			newY = template.Start.Y - hyp * Math.Cos(second) * Math.Sin(phi);
			newZ = template.Start.Z - hyp * Math.Sin(second);
			Point3 p1 = new Point3(newX,newY,newZ);
			return new Segment(p2,p1);
		}
		
		private Segment NormDummy(Point3 centre, Segment template) {
			// The new segment runs from centre to centre reflected through the template end; for
			// example, template (0,0,0)-(4,0,0) with centre (2,0,0) gives (2,0,0)-(6,0,0).
			Segment sg = new Segment(new Point3(centre),new Point3((template.End*2)-centre));
			return sg;
		}
		
		private double PotentialCoeff(Segment template, Point3 point, EarthGridSoilLayerCollection soil) {
			if (soil.Count>2)
				throw new Exception("Only 1 or 2 layer soil models supported");
			double returnvalue;
			// resist1 and resist2 hold reciprocals of the layer resistivities, and these are what
			// the series divide by.
			double resist1 = 1/soil[0].Resistivity;
			double resist2;
			double depth = soil[0].Depth;
			// With a single layer both values are equal, which selects the homogeneous formula
			// below.
			resist2 = resist1;
			if(soil.Count>1)
				resist2 = 1/soil[1].Resistivity;
			
			// The segment's layer is judged by its start, unless the start lies on the interface
			// depth within tolerance, in which case its end is used.
			Point3 point2 = template.Start;
			if (Math.Abs(point2.Z - depth) < Globals.Tolerance)
				point2 = template.End;
			if (resist1 == resist2) {
				returnvalue = HomogeneousPot(template, point, resist1);
			}
			else {
				// For positive resistivities RF23 lies strictly between -1 and 1; for example,
				// resistivities 100 and 300 give (0.01-0.00333)/(0.01+0.00333) = 0.5.
				double RF23 = (resist1 - resist2) / (resist1 + resist2);
				// A Z below depth places a point in the first layer. Series22 is used when the
				// field point and the source are both in it, Series32 when only the field point
				// is, Series23 when only the source is, and Series33 when neither is. Each result
				// is divided by the source layer's value.
				if (point.Z < depth) {
					if (point2.Z < depth) {
						returnvalue = Series22(template, point, RF23, depth, Globals.Xi, Globals.W) / resist1;
					}
					else {
						returnvalue = Series32(template, point, RF23, depth, Globals.Xi, Globals.W) / resist2;
					}
				}
				else {
					if (point2.Z < depth) {
						returnvalue = Series23(template, point, RF23, depth, Globals.Xi, Globals.W) / resist1;
					}
					else {
						returnvalue = Series33(template, point, RF23, depth, Globals.Xi, Globals.W) / resist2;
					}
				}
			}
			return returnvalue;
		}
		/// <summary>
		/// Calculates the homogeneous potential coefficient
		/// </summary>
		private double HomogeneousPot(Segment template, Point3 point, double rho1) {
			double length = template.Length;

			// Adds the direct term (Zsign -1) and the term for the segment mirrored in Z=0 (Zsign
			// +1), then scales by rho1·4π·length; rho1 receives the reciprocal resistivity.
			double first = PositionFunc(template, point, -1, 0);
			double second = PositionFunc(template, point, 1, 0);
			return (first + second) / (rho1 * 4 * Math.PI * length);
		}
		/// <summary>
		/// Calculates the logarithmic position function of a point relative to a segment
		/// </summary>
		private double PositionFunc(Segment template, Point3 point, int Zsign, double Height) {
			double returnValue;
			// i and denom are distances from the point to the segment's start and end. The
			// segment's Z is multiplied by Zsign and the whole height is shifted by Height, which
			// places image segments.
			double x = point.X - template.Start.X;
			double y = point.Y - template.Start.Y;
			double z = point.Z + Height + template.Start.Z * Zsign;
			double i = Math.Sqrt(x*x + y*y + z*z);
			x = point.X - template.End.X;
			y = point.Y - template.End.Y;
			z = point.Z + Height + template.End.Z * Zsign;

			double denom = Math.Sqrt(x*x + y*y + z*z);
			double length = template.Length;

			// By the triangle inequality i+denom is at least the length, reaching it only on the
			// segment itself, where the logarithm would be infinite; ln(Globals.BigInteger) caps
			// it. For example, segment (0,0,0)-(2,0,0) and point (1,1,0) give i = denom = √2 and
			// ln(4.83/0.83) ≈ 1.76.
			if(i + denom - length <= 0)
				returnValue = Math.Log(Globals.BigInteger);
			else {
				returnValue = Math.Log((i + denom + length) / (i + denom - length));
			}

			return returnValue;
		}
		/// <summary>
		/// Calculates Series22
		/// </summary>
		private double Series22(Segment template, Point3 point, double RF23, double depth, double[] Xi, double[] w) {
			double lagInt, FDmFd1, FDpFd1, FDpFd2, FDmFd2;
			double returnValue, length;
			length = template.Length;
			// For RF23 in (0.3,1) or below 0, six image terms are summed, and F0MinusdF0 continues
			// each sum from the next index: own1 and otr2 run m=0..5, so they continue at 6, while
			// own2 and otr1 run 1..6 and continue at 7. RF23 in (0.3,1) also adds LagsIntegral.
			// Any other value, 0.3 included, uses up to 300 terms.
			if(((0.3 < RF23) && (RF23 < 1)) || (RF23 < 0)) {
				lagInt = TermByTerm22(template, point, RF23, depth, 6);
				FDmFd1 = F0MinusdF0(template, point, RF23, 6, depth, -1, -1);
				FDpFd2 = F0MinusdF0(template, point, RF23, 7, depth, -1, 1);
				FDpFd1 = F0MinusdF0(template, point, RF23, 7, depth, 1, -1);
				FDmFd2 = F0MinusdF0(template, point, RF23, 6, depth, 1, 1);
				if((0.3 < RF23) && (RF23 < 1)) {
					FDmFd1 += LagsIntegral(template, point, RF23, 6, depth, -1, -1, Xi, w);
					FDpFd2 += LagsIntegral(template, point, RF23, 7, depth, -1, 1, Xi, w);
					FDpFd1 += LagsIntegral(template, point, RF23, 7, depth, 1, -1, Xi, w);
					FDmFd2 += LagsIntegral(template, point, RF23, 6, depth, 1, 1, Xi, w);
				}
				returnValue = FDmFd1 + FDpFd2 + FDpFd1 + FDmFd2 + lagInt;
			}
			else {
				returnValue = TermByTerm22(template, point, RF23, depth, 300);
			}
			returnValue /= 12.566370614359172 * length;
			return returnValue;
		}
		/// <summary>
		/// Calculates Series23
		/// </summary>
		private double Series23(Segment template, Point3 point, double RF23, double depth, double[] Xi, double[] w) {
			double lagInt, FDmFd, FDpFd;
			double length;
			// The result is scaled by 1+RF23.
			double RF32 = RF23 + 1;
			double returnValue;
			
			length = template.Length;
			if(((RF23 > 0.3) && (RF23 < 1)) || (RF23 < 0)) {
				// Both six-term sums use heights +2m·depth for m=0..5, so both corrections start
				// at offset 6 with Hsign 1.
				lagInt = TermByTerm23(template, point, RF23, depth, 6);
				FDmFd = F0MinusdF0(template, point, RF23, 6, depth, 1, -1);
				FDpFd = F0MinusdF0(template, point, RF23, 6, depth, 1, 1);
				if((RF23 > 0.3) && (RF23 < 1)) {
					FDmFd += LagsIntegral(template, point, RF23, 6, depth, 1, -1, Xi, w);
					FDpFd += LagsIntegral(template, point, RF23, 6, depth, 1, 1, Xi, w);
				}
				returnValue = FDmFd + FDpFd + lagInt;
			}
			else {
				returnValue = TermByTerm23(template, point ,RF23, depth, 300);
			}
			returnValue *= RF32 / (length * 4 * Math.PI);
			return returnValue;
		}
		/// <summary>
		/// Calculates Series32
		/// </summary>
		private double Series32(Segment template, Point3 point, double RF23, double depth, double[] Xi, double[] w) {
			double lagInt, FDmFd;
			double FDpFd;
			double length;
			// The result is scaled by 1-RF23.
			double negativeRF = 1 - RF23;
			double returnValue;
			
			length = template.Length;
			if(((RF23 > 0.3) && (RF23 < 1)) || (RF23 < 0)) {
				// The Zsign -1 sum uses -2m·depth and the Zsign +1 sum uses +2m·depth, which is
				// why the corrections pair Hsign -1 with Zsign -1 and Hsign 1 with Zsign 1.
				lagInt = TermByTerm32(template, point, RF23, depth, 6);
				FDmFd = F0MinusdF0(template, point, RF23, 6, depth, -1, -1);
				FDpFd = F0MinusdF0(template, point, RF23, 6, depth, 1, 1);
				if((0.3 < RF23) && (RF23 < 1)) {
					FDmFd += LagsIntegral(template, point, RF23, 6, depth, -1, -1, Xi, w);
					FDpFd += LagsIntegral(template, point, RF23, 6, depth, 1, 1, Xi, w);
				}
				returnValue = FDmFd + FDpFd + lagInt;
			}
			else {
				returnValue = TermByTerm32(template, point, RF23, depth, 300);
			}
			returnValue *= negativeRF / (12.566370614359172 * length);
			return returnValue;
		}
		/// <summary>
		/// Calculates Series33
		/// </summary>
		private double Series33(Segment template, Point3 point, double RF23, double depth, double[] Xi, double[] w) {
			double lagInt, FDmFd;
			double zero, magicInt;
			double doubleF0, length;
			double RF32 = RF23 + 1;
			double negativeRF = 1 - RF23;
			length = template.Length;
			if(((0.3 < RF23) && (RF23 < 1)) || (RF23 < 0)) {
				lagInt = TermByTerm33(template, point, RF23, depth, 6);
				FDmFd = F0MinusdF0(template, point, RF23, 6, depth, 1, 1);
				if((0.3 < RF23) && (RF23 < 1)) {
					FDmFd += LagsIntegral(template, point, RF23, 6, depth, 1, 1, Xi, w);
				}
				magicInt = FDmFd + lagInt;
			}
			else {
				magicInt = TermByTerm33(template, point, RF23, depth, 300);
			}
			// The image series is scaled by (1+RF23)(1-RF23). The direct term is then added, and
			// RF23 times the image at height -2·depth is subtracted.
			magicInt *= RF32 * negativeRF;
			zero = PositionFunc(template, point, -1, 0);
			doubleF0 = -2 * depth;
			doubleF0 = PositionFunc(template, point, 1, doubleF0);
			doubleF0 *= RF23;
			magicInt += zero - doubleF0;
			magicInt /= 12.566370614359172 * length;
			return magicInt;
		}
		/// <summary>
		/// Calculates TermByTerm22
		/// </summary>
		private double TermByTerm22(Segment template, Point3 point, double RF23, double depth, int EndSum) {
			double own1 = 0;
			double own2 = 0;
			double otr1 = 0;
			double otr2 = 0;
			double multiplier = 1;
			// Each term is weighted by RF23 raised to the image index, for example 1, 0.5, 0.25
			// for RF23=0.5, and alternates in sign for a negative RF23. Only the 300-term calls
			// stop early, once a term is below Globals.Tolerance relative to the running sum.
			for(int m=0; m<EndSum;m++){
				double z = -2 * m * depth;
				double tempValue = PositionFunc(template, point, -1, z)*multiplier;
				own1 += tempValue;
				if(EndSum>100)
					if(Math.Abs(tempValue/own1)<Globals.Tolerance) break;
				multiplier *= RF23;
			}
			// The second and third sums start at m=1 with weight RF23, while the first and fourth
			// start at m=0 with weight 1.
			multiplier = RF23;
			for(int m=1; m<=EndSum;m++) {
				double z = -2 * m * depth;
				double tempValue = PositionFunc(template, point, 1, z) * multiplier;
				own2 += tempValue;
				if(EndSum>100)
					if(Math.Abs(tempValue/own2)<Globals.Tolerance) break;
				multiplier *= RF23;
			}
			multiplier = RF23;
			for(int m=1; m<=EndSum;m++) {
				double z = 2 * m * depth;
				double tempValue = PositionFunc(template, point, -1, z) * multiplier;
				otr1 += tempValue;
				if(EndSum>100)
					if(Math.Abs(tempValue/otr1)<Globals.Tolerance) break;
				multiplier *= RF23;
			}
			multiplier = 1;
			for(int m=0; m<EndSum;m++) {
				double z = 2 * m * depth;
				double tempValue = PositionFunc(template, point, 1, z) * multiplier;
				otr2 += tempValue;
				if(EndSum > 100)
					if(Math.Abs(tempValue/otr2)<Globals.Tolerance) break;
				multiplier *= RF23;
			}
			return own1 + own2 + otr1 + otr2;
		}
		private double TermByTerm23(Segment template, Point3 point, double RF23, double depth, int EndSum) {
			double own = 0;
			double otr = 0;
			double multiplier = 1;
			
			// Both sums use heights +2m·depth and differ only in Zsign.
			for(int m=0; m<EndSum;m++) {
				double tempd = depth * 2.0 * (double)m;
				double tempValue = PositionFunc(template, point, -1, tempd) * multiplier;
				own += tempValue;
				if(EndSum > 100)
					if(Math.Abs(tempValue/own)<Globals.Tolerance) break;
				multiplier *= RF23;
			}
			multiplier = 1;
			for(int m=0; m<EndSum;m++) {
				double tempd = depth * 2.0 * (double)m;
				double tempValue = PositionFunc(template, point, 1, tempd) * multiplier;
				otr += tempValue;
				if(EndSum>100)
					if(Math.Abs(tempValue/otr)<Globals.Tolerance) break;
				multiplier *= RF23;
			}
			return own + otr;
		}
		private double TermByTerm32(Segment template, Point3 point, double RF23, double depth, int EndSum) {
			double own = 0;
			double otr = 0;
			double multiplier = 1;
			for(int m=0; m<EndSum;m++) {
				double tempd = -2 * m * depth ;
				double tempValue = PositionFunc(template, point, -1, tempd) * multiplier;
				own += tempValue;
				if(EndSum>100)
					if(Math.Abs(tempValue/own)<Globals.Tolerance) break;
				multiplier *= RF23;
			}
			multiplier = 1;
			for(int m=0; m<EndSum;m++) {
				double tempd = 2 * m * depth ;
				double tempValue = PositionFunc(template, point, 1, tempd)*multiplier;
				otr += tempValue;
				if(EndSum>100)
					if(Math.Abs(tempValue/otr)<Globals.Tolerance) break;
				multiplier *= RF23;
			}
			return own + otr;
		}
		private double TermByTerm33(Segment template, Point3 point, double RF23, double depth, int EndSum) {
			double own = 0;
			double multiplier = 1;
			{
				// A single image sum with Zsign +1 at heights +2m·depth.
				for(int m = 0;m<EndSum;m++) {
					double tempd = 2*(double)m * depth;
					double tempValue = PositionFunc(template, point, 1, tempd) * multiplier;
					own += tempValue;
					if(EndSum>100 && Math.Abs(tempValue/own)<Globals.Tolerance) break;
					multiplier *= RF23;
				}
			}
			return own;
		}
		/// <summary>
		/// Calculates F0MinusdF0
		/// </summary>
		private double F0MinusdF0(Segment template, Point3 point, double RF23, int offset, double depth, int Hsign, int Zsign) {
			double xTemp1, yTemp1, zTemp1;
			double xTemp2, zTemp2;
			double returnValue;
			double RF32Exp;
			double startX = template.Start.X;
			double startY = template.Start.Y;
			double startZ = template.Start.Z;
			double endX = template.End.X;
			double endY = template.End.Y;
			double endZ = template.End.Z;
			// Despite its name, RF32 holds ln|RF23|; the absolute value keeps the log defined for
			// a negative RF23, while Math.Pow with an integer offset keeps the power's sign.
			double RF32 = Math.Log(Math.Abs(RF23));
			
			double length = template.Length;
			double xT = point.X - startX;
			double yT = point.Y - startY;
			// xTemp1 and yTemp1 are distances from the point to the segment's start and end, for
			// the image at index offset shifted by 2·offset·depth·Hsign.
			double zT = point.Z + depth * Hsign * 2 * offset + startZ * Zsign;
			xTemp1 = Math.Sqrt(xT*xT + yT*yT + zT*zT);
			zTemp1 = zT;
			xT = point.X - endX;
			yT = point.Y - endY;
			zT = point.Z + depth * Hsign * 2 * offset + endZ * Zsign;
			yTemp1 = Math.Sqrt(xT*xT + yT*yT + zT*zT);
			RF32Exp = Math.Pow(RF23, offset);
			
			// xTemp2 is RF23^offset times half the position logarithm of that image.
			xTemp2 = RF32Exp * 0.5 * Math.Log((xTemp1 + yTemp1 + length) / (xTemp1 + yTemp1 - length));
			zTemp2 = RF32 * 2 * xTemp2 + depth * Hsign * 2 * Math.Pow(RF23, offset) * (zTemp1/xTemp1 + zT/yTemp1) * (1/(xTemp1 + yTemp1 + length) - 1/(xTemp1 + yTemp1 - length));
			// The correction term is divided by 4 for a negative RF23 and by 12 otherwise; the
			// result is xTemp2 minus the correction.
			if(RF23 < 0)
				zTemp2 /= 4;
			else
				zTemp2 /= 3 * 4;
			returnValue = xTemp2 - zTemp2;
			return returnValue;
		}
		private double LagsIntegral(Segment template, Point3 point, double RF23, int offset, double depth, int Hsign, int Zsign, double[] Xi, double[] w) {
			double length, temp1, temp2, rRs1, rRs2, own, otr, FDiFDi;
			double returnValue = 0;
			double startX = template.Start.X;
			double startY = template.Start.Y;
			double startZ = template.Start.Z;
			double endX = template.End.X;
			double endY = template.End.Y;
			double endZ = template.End.Z;
			
			// -ln(RF23) is positive and finite only for 0 < RF23 < 1, the only range in which the
			// series methods call this; for example, RF23=0.5 gives about 0.693.
			rRs1 = -Math.Log(RF23);
			length = template.Length;
			double xT = point.X - startX;
			double yT = point.Y - startY;
			// own and rRs2 are the squared horizontal distances to the start and end, and only the
			// heights change inside the loop.
			own = xT*xT + yT*yT;
			xT = point.X - endX;
			yT = point.Y - endY;
			rRs2 = xT*xT + yT*yT;
			// Indices 1 to 15 are read, so Xi and w need at least 16 entries, and index 0 is never
			// used.
			for(int i = 1;i<=15;i++) {
				// Each node shifts the image height by Xi[i]/rRs1 on top of the integer offset.
				otr = point.Z + depth * Hsign * 2 * (Xi[i]/rRs1 + offset) + startZ * Zsign;
				temp1 = Math.Sqrt(own + otr*otr);
				otr = point.Z + depth* Hsign * 2 * (Xi[i]/rRs1 + offset) + endZ * Zsign;
				temp2 = Math.Sqrt(rRs2 + otr*otr);
				FDiFDi = Math.Log((temp1 + temp2 + length) / (temp1 + temp2 - length));
				returnValue += FDiFDi * w[i];
			}
			// The weighted sum is scaled by RF23^offset / -ln(RF23).
			returnValue *= Math.Pow(RF23, offset) / rRs1;
			return returnValue;
		}

		public bool SegmentIsConnected(Segment seg1, Segment seg2) {
			// True when any end of one segment Equals any end of the other, so a segment always
			// counts as connected to itself.
			if((seg1.Start.Equals(seg2.Start) && seg1.Start.Equals(seg2.Start)) ||
			   (seg1.Start.Equals(seg2.End) && seg1.Start.Equals(seg2.End)) ||
			   (seg1.End.Equals(seg2.Start) && seg1.End.Equals(seg2.Start)) ||
			   (seg1.End.Equals(seg2.End) && seg1.End.Equals(seg2.End)))
				return true;
			return false;
		}
	}
}
