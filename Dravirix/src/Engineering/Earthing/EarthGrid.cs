/*
 * Holds an earth grid model: soil layers, groups of conductor segments, fault locations and input
 * impedances, each kept in a collection that is handed this grid, plus a name, identifier and
 * system frequency. Change notifications arrive through the internal On methods, which, depending
 * on what changed, mark calculation results stale, refresh derived data and re-raise a public
 * event, but do nothing while a BeginBulkUpdate/EndBulkUpdate pair is open. The full refresh runs
 * SetSegmentNumbers, ResetLimits and UpdateDisplayPoints in that order, rebuilding segment
 * numbers, the bounding box of visible segments and the flat endpoint list. DefaultSegmentation
 * cleans and splits segments at soil interfaces, and GetIntersections checks a proposed segment
 * against existing ones.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dravirix.Math;

namespace Dravirix.Engineering.Earthing
{
	/// <summary>
	/// AutoDual makes COM generate a dual interface from the public members, so renaming,
	/// reordering or changing their signatures changes what COM clients bind to.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class EarthGrid
	{

		private Guid myID;
		private string myName;
		/// <summary>
		/// Cleared by every soil layer change outside a bulk update, since a layer change can move
		/// the interfaces that DefaultSegmentation splits at.
		/// </summary>
		private bool mySegmentationValidFlag;
		/// <summary>
		/// Bounding box of the endpoints of visible segments only, rebuilt by ResetLimits; while
		/// nothing is visible it holds the infinite sentinels set in the constructor.
		/// </summary>
		private Point3 myMaxCoordinates;
		private Point3 myMinCoordinates;
		/// <summary>
		/// Flat list of segment endpoints, rebuilt from scratch by UpdateDisplayPoints rather than
		/// edited in place.
		/// </summary>
		private EarthGridPointList myPointList;
		private EarthGridSegmentGroupCollection mySegmentGroups;
		private EarthGridSoilLayerCollection mySoilLayers;
		private EarthGridFaultLocationCollection myFaults;
		private EarthGridInputImpedanceCollection myImpedances;
		private double mySystemFrequency;
		private bool myUseDefaultFaultFlag;
		private bool myCalculationResultsValid;
		/// <summary>
		/// Nesting depth of BeginBulkUpdate calls; every On method checks it is zero before doing
		/// anything.
		/// </summary>
		private int myBulkUpdateCallStackSize;
		/// <summary>
		/// Read through Deserializing; while true, the Name, UseDefaultFault and
		/// CalculationResultsValid setters store values without their usual side effects.
		/// </summary>
		private bool myDeserializingFlag;

		/// <summary>
		/// Apart from BulkUpdateCompleted, each event here is raised only by its matching internal
		/// On method, so none of them fire while a bulk update is open.
		/// </summary>
		public event EventHandler<SoilLayerEventArgs> SoilLayerAdded;

		public event EventHandler<SoilLayerEventArgs> SoilLayerRemoved;

		public event EventHandler<SoilLayerEventArgs> SoilLayerDepthChanged;

		public event EventHandler<SoilLayerEventArgs> SoilLayerResistivityChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupAdded;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupRemoved;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupNameChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupIncludeInCalculationsChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupColourChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupMaterialChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupCoveredChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupGroupTypeChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupInnerRadiusChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupOuterRadiusChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupVisibleChanged;

		public event EventHandler<SegmentGroupEventArgs> SegmentGroupLeakageCurrentChanged;

		public event EventHandler<SegmentEventArgs> SegmentAdded;

		public event EventHandler<SegmentEventArgs> SegmentRemoved;

		public event EventHandler<SegmentEventArgs> SegmentNumberChanged;

		public event EventHandler<SegmentEventArgs> SegmentStartLocationChanged;

		public event EventHandler<SegmentEventArgs> SegmentEndLocationChanged;

		/// <summary>
		/// Raised by the outermost EndBulkUpdate after the refresh, standing in for all the events
		/// suppressed during the bulk update.
		/// </summary>
		public event EventHandler<EventArgs> BulkUpdateCompleted;

		public event EventHandler<EarthGridEventArgs> EarthGridNameChanged;

		public event EventHandler<EarthGridEventArgs> SystemFrequencyChanged;

		public event EventHandler<FaultLocationEventArgs> FaultLocationAdded;

		public event EventHandler<FaultLocationEventArgs> FaultLocationRemoved;

		public event EventHandler<FaultLocationEventArgs> FaultLocationLocationChanged;

		public event EventHandler<FaultLocationEventArgs> FaultLocationCurrentChanged;

		public event EventHandler<InputImpedanceEventArgs> InputImpedanceAdded;

		public event EventHandler<InputImpedanceEventArgs> InputImpedanceRemoved;

		public event EventHandler<InputImpedanceEventArgs> InputImpedanceLocationChanged;

		public event EventHandler<InputImpedanceEventArgs> InputImpedanceImpedanceChanged;

		public event EventHandler<EarthGridEventArgs> CalculationResultsValidChanged;

		public EarthGrid()
		{
			myID = Guid.NewGuid();
			myName = "";
			mySegmentationValidFlag = true;
			myUseDefaultFaultFlag = false;
			// Max starts at negative infinity and min at positive infinity so the first compared
			// coordinate replaces both; with no segments they stay inverted.
			myMaxCoordinates = new Point3(Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity);
			myMinCoordinates = new Point3(Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity);
			// Each collection receives this grid so its changes can be reported back here.
			mySegmentGroups = new EarthGridSegmentGroupCollection(this);
			myPointList = new EarthGridPointList(this);
			mySoilLayers = new EarthGridSoilLayerCollection(this);
			myFaults = new EarthGridFaultLocationCollection(this);
			myImpedances = new EarthGridInputImpedanceCollection(this);
			myBulkUpdateCallStackSize = 0;
			// Default frequency is 50 until a caller sets SystemFrequency.
			mySystemFrequency = 50;
			myCalculationResultsValid = false;
			myDeserializingFlag = false;
		}

		/// <summary>
		/// Builds a separate object graph from another grid: segment groups and segments keep their
		/// IDs, while soil layers, faults and impedances are recreated from their values only.
		/// </summary>
		public EarthGrid(EarthGrid copy)
			: this()
		{
			// Held true for the whole rebuild and cleared at the end, so code that consults
			// Deserializing treats the copy as a load.
			myDeserializingFlag = true;

			myID = copy.ID;
			myName = copy.Name;
			// Written to the field directly, so copying a grid raises no
			// CalculationResultsValidChanged.
			myCalculationResultsValid = copy.CalculationResultsValid;
			myUseDefaultFaultFlag = copy.UseDefaultFault;
			mySystemFrequency = copy.SystemFrequency;
			mySegmentationValidFlag = copy.SegmentationValid;

			foreach(var anotherSoilLayer in copy.SoilLayers)
			{
				var newSoilLayer = new SoilLayer();
				// Depth and resistivity are set before the layer is added to this grid's
				// collection.
				newSoilLayer.Depth = anotherSoilLayer.Depth;
				newSoilLayer.Resistivity = anotherSoilLayer.Resistivity;
				mySoilLayers.Add(newSoilLayer);
			}

			foreach(var anotherSegmentGroup in copy.SegmentGroups)
			{
				var newSegmentGroup = new SegmentGroup();
				newSegmentGroup.ID = anotherSegmentGroup.ID;
				newSegmentGroup.Name = anotherSegmentGroup.Name;
				newSegmentGroup.InnerRadius = anotherSegmentGroup.InnerRadius;
				newSegmentGroup.OuterRadius  = anotherSegmentGroup.OuterRadius;
				newSegmentGroup.Colour = anotherSegmentGroup.Colour;
				newSegmentGroup.Material = anotherSegmentGroup.Material;
				newSegmentGroup.Covered = anotherSegmentGroup.Covered;
				newSegmentGroup.GroupType = anotherSegmentGroup.GroupType;
				newSegmentGroup.IncludeInCalcs = anotherSegmentGroup.IncludeInCalcs;
				newSegmentGroup.Visible = anotherSegmentGroup.Visible;
				newSegmentGroup.LeakageCurrent = anotherSegmentGroup.LeakageCurrent;

				foreach(var anotherSegment in anotherSegmentGroup.Segments)
				{
					var newSegment = new Segment();
					newSegment.ID = anotherSegment.ID;
					newSegment.Start = anotherSegment.Start;
					newSegment.End = anotherSegment.End;
					newSegment.LeakageCurrent = anotherSegment.LeakageCurrent;
					newSegment.SegmentVoltage = anotherSegment.SegmentVoltage;
					// Segments are filled into the new group before the group joins this grid.
					newSegmentGroup.Segments.AddFinal(newSegment);
				}
				mySegmentGroups.Add(newSegmentGroup);
			}

			foreach(var anotherFaultLocation in copy.Faults)
			{
				var newFaultLocation = new FaultLocation(anotherFaultLocation.Location, anotherFaultLocation.FaultCurrent);
				// CalculatedImpedance is not a constructor argument, so it is copied separately;
				// impedances below carry only location and value.
				newFaultLocation.CalculatedImpedance = anotherFaultLocation.CalculatedImpedance;
				myFaults.Add(newFaultLocation);
			}

			foreach(var anotherInputImpedance in copy.Impedances)
			{
				var newInputImpedance = new InputImpedance(anotherInputImpedance.Location, anotherInputImpedance.Impedance);
				myImpedances.Add(newInputImpedance);
			}

			// Segment numbers, bounds and display points are derived data, so they are rebuilt
			// once everything is copied instead of being copied.
			SetSegmentNumbers();
			ResetLimits();
			UpdateDisplayPoints();

			myDeserializingFlag = false;
		}

		internal bool Deserializing
		{
			get { return myDeserializingFlag; }
			set
			{
				myDeserializingFlag = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Guid ID
		{
			get { return myID; }
			protected internal set
			{
				myID = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool UseDefaultFault
		{
			get { return myUseDefaultFaultFlag; }
			// Outside deserialization, turning the flag on replaces all faults with a single
			// default fault and turning it off deletes every fault; setting the current value does
			// nothing.
			set
			{
				if(Deserializing)
				{
					myUseDefaultFaultFlag = value;
				}
				else
				{
					if(value != myUseDefaultFaultFlag)
					{
						if(value == true)
						{
							// The flag is held false while the faults are cleared and the default
							// one added, and set true only afterwards, so anything reading
							// UseDefaultFault during those calls sees it off.
							myUseDefaultFaultFlag = false;
							myFaults.Clear();
							// The default fault is a default-constructed Point3 location with
							// Complex.One as its current.
							Faults.Add(new FaultLocation(new Point3(), Complex.One));
							myUseDefaultFaultFlag = true;
						}
						else
						{
							myUseDefaultFaultFlag = false;
							myFaults.Clear();
						}
					}
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool CalculationResultsValid
		{
			get { return myCalculationResultsValid; }
			set
			{
				// The event fires only on a real change and not while deserializing;
				// OnCalculationResultsValidChanged also drops it during a bulk update.
				if(myCalculationResultsValid != value)
				{
					myCalculationResultsValid = value;

					if(!Deserializing)
					{
						OnCalculationResultsValidChanged(new EarthGridEventArgs(this));
					}
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public double SystemFrequency
		{
			get { return mySystemFrequency; }
			set
			{
				// Unlike Name, this setter raises its event even while deserializing, and changing
				// frequency does not clear CalculationResultsValid.
				if(mySystemFrequency != value)
				{
					mySystemFrequency = value;
					OnSystemFrequencyChanged(new EarthGridEventArgs(this));
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool SegmentationValid
		{
			get { return mySegmentationValidFlag; }
			internal set
			{
				mySegmentationValidFlag = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public EarthGridFaultLocationCollection Faults
		{
			get { return myFaults; }
		}

		[System.ComponentModel.Browsable(false)]
		public EarthGridInputImpedanceCollection Impedances
		{
			get { return myImpedances; }
		}

		[System.ComponentModel.Browsable(false)]
		public EarthGridSoilLayerCollection SoilLayers
		{
			get { return mySoilLayers; }
		}

		[System.ComponentModel.Browsable(false)]
		public EarthGridPointList Points
		{
			get { return myPointList; }
		}

		[System.ComponentModel.Browsable(false)]
		public EarthGridSegmentGroupCollection SegmentGroups
		{
			get { return mySegmentGroups; }
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Misc")]
		[System.ComponentModel.Description("Identifies the name of the earth grid")]
		[System.ComponentModel.ReadOnly(false)]
		public string Name
		{
			get { return myName; }
			set
			{
				if(myName != value)
				{
					myName = value;

					if(!Deserializing)
					{
						OnEarthGridNameChanged(new EarthGridEventArgs(this));
					}
				}
			}
		}

		public override string ToString()
		{
			return myName;
		}

		[System.ComponentModel.Browsable(false)]
		public Point3 MaxCoordinates
		{
			get { return myMaxCoordinates; }
		}

		[System.ComponentModel.Browsable(false)]
		public Point3 MinCoordinates
		{
			get { return myMinCoordinates; }
		}

		[System.ComponentModel.Browsable(false)]
		public Point3 CentreCoordinates
		{
			// Midpoint of the bounding box; for min (0, 0, 0) and max (10, 4, -2) it gives (5, 2,
			// -1). While no visible segment exists, each axis is infinity plus negative infinity,
			// so the result is NaN.
			get
			{
				return new Point3(
					(myMinCoordinates.X + myMaxCoordinates.X) / 2.0,
					(myMinCoordinates.Y + myMaxCoordinates.Y) / 2.0,
					(myMinCoordinates.Z + myMaxCoordinates.Z) / 2.0);
			}
		}

		/// <summary>
		/// Calls must pair with EndBulkUpdate; nested pairs only deepen the count.
		/// </summary>
		public void BeginBulkUpdate()
		{
			myBulkUpdateCallStackSize += 1;
		}

		/// <summary>
		/// Only the call that brings the count back to exactly zero does the refresh and raises
		/// BulkUpdateCompleted; inner calls just unwind.
		/// </summary>
		public void EndBulkUpdate()
		{
			myBulkUpdateCallStackSize -= 1;

			if(myBulkUpdateCallStackSize == 0)
			{
				// Results are marked stale unconditionally, because the suppressed changes cannot
				// be known here.
				CalculationResultsValid = false;
				SetSegmentNumbers();
				ResetLimits();
				UpdateDisplayPoints();
				if(BulkUpdateCompleted != null) BulkUpdateCompleted(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Same refresh as the outermost EndBulkUpdate, minus BulkUpdateCompleted; used by handlers
		/// whose change alters segment geometry or membership.
		/// </summary>
		private void UpdateSegments()
		{
			CalculationResultsValid = false;
			SetSegmentNumbers();
			ResetLimits();
			UpdateDisplayPoints();
		}

		public void HideAllGroups()
		{
			// Only the Visible property of each group changes here; the bounding box follows the
			// new visibility at the next refresh.
			foreach(var group in SegmentGroups)
			{
				group.Visible = false;
			}
		}

		public void ShowAllGroups()
		{
			foreach(var group in SegmentGroups)
			{
				group.Visible = true;
			}
		}

		/// <summary>
		/// Runs inside a bulk update so the many segment removals and additions below cause no
		/// per-segment events, and one refresh happens at the end.
		/// </summary>
		public void DefaultSegmentation()
		{
			BeginBulkUpdate();

			//First remove Any zero length segments
			int groupIndex = 0;
			while(groupIndex < mySegmentGroups.Count)
			{
				// A removal restarts the scan from the first group; the loop ends once a full pass
				// finds nothing to remove in any group.
				if(mySegmentGroups[groupIndex].RemoveRedundantSegments())
				{
					groupIndex = 0;
				}
				else
				{
					groupIndex++;
				}
			}

			//Then split the segments at each layer interface
			double nSplitLayerDepth = 0;

			// Interfaces are cumulative layer depths: depths 1.5 and 2.0 give splits at 1.5 and
			// 3.5, and the last layer's depth also counts as an interface.
			foreach(var soilLayer in SoilLayers)
			{
				nSplitLayerDepth += soilLayer.Depth;

				foreach(var segmentGroup in mySegmentGroups)
				{
					int i = 0;
					while(i < segmentGroup.Segments.Count)
					{
						Point3 start = segmentGroup.Segments[i].Start;
						Point3 end = segmentGroup.Segments[i].End;

						//Check that it is not on a threshold
						if(System.Math.Abs(start.Z - nSplitLayerDepth) <= Globals.SegmentTolerance) { i++; continue; }
						if(System.Math.Abs(end.Z - nSplitLayerDepth) <= Globals.SegmentTolerance) { i++; continue; }

						//Check that it intersects the threshold
						if(start.Z > nSplitLayerDepth && end.Z < nSplitLayerDepth || start.Z < nSplitLayerDepth && end.Z > nSplitLayerDepth)
						{

							var s = end - start;
							// Linear interpolation on Z: start Z 0, end Z 3 and interface 1.5 give
							// a factor of 0.5, so the split point is the segment's midpoint.
							var commonPoint = start + s * ((nSplitLayerDepth - start.Z) / (end.Z - start.Z));
							var segment1 = new Segment(new Point3(start), new Point3(commonPoint));
							var segment2 = new Segment(new Point3(commonPoint), new Point3(end));

							// The original is removed and both halves are appended at the end of
							// the list, changing its order.
							segmentGroup.Segments.Remove(segmentGroup.Segments[i]);
							segmentGroup.Segments.AddFinal(segment1);
							segmentGroup.Segments.AddFinal(segment2);

							// The scan restarts from the first segment because removal and appends
							// shifted the indices.
							i = 0;
						}
						else
						{
							i++;
						}
					}
				}
			}

			EndBulkUpdate();

		}

		/// <summary>
		/// Adds the start and end of every segment in every group, visible or not, so a group with
		/// n segments contributes 2n entries.
		/// </summary>
		private void UpdateDisplayPoints()
		{
			myPointList.Clear();

			foreach(var segmentGroup in mySegmentGroups)
			{
				foreach(var segment in segmentGroup.Segments)
				{
					myPointList.Add(segment.Start);
					myPointList.Add(segment.End);
				}
			}
		}

		/// <summary>
		/// Numbers run from 1 without gaps, segments of groups included in calculations first, then
		/// the rest, each in group and segment order. Included group A with 3 segments, excluded B
		/// with 2 and included C with 1 give A 1 to 3, C 4 and B 5 to 6.
		/// </summary>
		private void SetSegmentNumbers()
		{
			int segmentNumber = 1;

			foreach(var group in SegmentGroups)
			{
				if(group.IncludeInCalcs)
				{
					foreach(Segment segment in group.Segments)
					{
						segment.SegmentNumber = segmentNumber;
						segmentNumber++;
					}
				}
			}

			foreach(var group in SegmentGroups)
			{
				if(!group.IncludeInCalcs)
				{
					foreach(Segment segment in group.Segments)
					{
						segment.SegmentNumber = segmentNumber;
						segmentNumber++;
					}
				}
			}

		}

		/// <summary>
		/// Hidden groups are left out, so the bounds and CentreCoordinates describe only what is
		/// visible.
		/// </summary>
		private void ResetLimits()
		{
			double maxX = Double.NegativeInfinity;
			double maxY = Double.NegativeInfinity;
			double maxZ = Double.NegativeInfinity;
			double minX = Double.PositiveInfinity;
			double minY = Double.PositiveInfinity;
			double minZ = Double.PositiveInfinity;

			foreach(var group in SegmentGroups)
			{
				if(group.Visible)
				{
					foreach(Segment segment in group.Segments)
					{
						if(segment.Start.X > maxX) maxX = segment.Start.X;
						if(segment.Start.Y > maxY) maxY = segment.Start.Y;
						if(segment.Start.Z > maxZ) maxZ = segment.Start.Z;
						if(segment.Start.X < minX) minX = segment.Start.X;
						if(segment.Start.Y < minY) minY = segment.Start.Y;
						if(segment.Start.Z < minZ) minZ = segment.Start.Z;
						if(segment.End.X > maxX) maxX = segment.End.X;
						if(segment.End.Y > maxY) maxY = segment.End.Y;
						if(segment.End.Z > maxZ) maxZ = segment.End.Z;
						if(segment.End.X < minX) minX = segment.End.X;
						if(segment.End.Y < minY) minY = segment.End.Y;
						if(segment.End.Z < minZ) minZ = segment.End.Z;
					}
				}
			}

			myMaxCoordinates = new Point3(maxX, maxY, maxZ);
			myMinCoordinates = new Point3(minX, minY, minZ);

		}

		/// <summary>
		/// Fault and input impedance changes only mark results stale; they do not touch segment
		/// numbering or bounds.
		/// </summary>
		internal void OnFaultLocationCurrentChanged(FaultLocationEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(FaultLocationCurrentChanged != null)
				{
					FaultLocationCurrentChanged(this, e);
				}
			}
		}

		internal void OnFaultLocationLocationChanged(FaultLocationEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(FaultLocationLocationChanged != null)
				{
					FaultLocationLocationChanged(this, e);
				}
			}
		}


		internal void OnFaultLocationAdded(FaultLocationEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(FaultLocationAdded != null)
				{
					FaultLocationAdded(this, e);
				}
			}
		}

		internal void OnFaultLocationRemoved(FaultLocationEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(FaultLocationRemoved != null)
				{
					FaultLocationRemoved(this, e);
				}
			}
		}

		internal void OnInputImpedanceImpedanceChanged(InputImpedanceEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(InputImpedanceImpedanceChanged != null)
				{
					InputImpedanceImpedanceChanged(this, e);

				}
			}
		}
		internal void OnInputImpedanceLocationChanged(InputImpedanceEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(InputImpedanceLocationChanged != null)
				{
					InputImpedanceLocationChanged(this, e);

				}
			}
		}

		internal void OnInputImpedanceAdded(InputImpedanceEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(InputImpedanceAdded != null)
				{
					InputImpedanceAdded(this, e);
				}
			}
		}

		internal void OnInputImpedanceRemoved(InputImpedanceEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(InputImpedanceRemoved != null)
				{
					InputImpedanceRemoved(this, e);
				}
			}
		}

		/// <summary>
		/// Soil layer changes also clear the segmentation flag, since a layer change can move
		/// interfaces already split at.
		/// </summary>
		internal void OnSoilLayerAdded(SoilLayerEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;
				mySegmentationValidFlag = false;

				if(SoilLayerAdded != null)
				{
					SoilLayerAdded(this, e);
				}
			}
		}

		internal void OnSoilLayerRemoved(SoilLayerEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;
				mySegmentationValidFlag = false;

				if(SoilLayerRemoved != null)
				{
					SoilLayerRemoved(this, e);
				}
			}
		}

		internal void OnSoilLayerResistivityChanged(SoilLayerEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;
				mySegmentationValidFlag = false;

				if(SoilLayerResistivityChanged != null)
				{
					SoilLayerResistivityChanged(this, e);
				}
			}
		}

		internal void OnSoilLayerDepthChanged(SoilLayerEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;
				mySegmentationValidFlag = false;

				if(SoilLayerDepthChanged != null)
				{
					SoilLayerDepthChanged(this, e);
				}
			}
		}

		/// <summary>
		/// Adding a group only forwards the event; numbering, bounds and display points are not
		/// refreshed here, unlike removal.
		/// </summary>
		internal void OnSegmentGroupAdded(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(SegmentGroupAdded != null)
				{
					SegmentGroupAdded(this, e);
				}
			}
		}

		internal void OnSegmentGroupRemoved(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				// Refreshed before subscribers are notified, so handlers of the event see numbers
				// and bounds that already exclude the removed group's segments.
				UpdateSegments();

				if(SegmentGroupRemoved != null)
				{
					SegmentGroupRemoved(this, e);
				}
			}
		}

		internal void OnSegmentGroupNameChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(SegmentGroupNameChanged != null)
				{
					SegmentGroupNameChanged(this, e);
				}
			}
		}

		internal void OnSegmentGroupIncludeInCalculationsChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;
				// Only renumbering is needed, because inclusion decides whether a group's segments
				// take the leading numbers.
				SetSegmentNumbers();

				if(SegmentGroupIncludeInCalculationsChanged != null)
				{
					SegmentGroupIncludeInCalculationsChanged(this, e);
				}
			}
		}

		internal void OnSegmentGroupColourChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(SegmentGroupColourChanged != null)
				{
					SegmentGroupColourChanged(this, e);
				}
			}
		}

		internal void OnSegmentGroupMaterialChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				// Material, covering and both radii change calculation inputs, so these handlers
				// mark results stale, but geometry is untouched.
				CalculationResultsValid = false;

				if(SegmentGroupMaterialChanged != null)
				{
					SegmentGroupMaterialChanged(this, e);
				}
			}
		}

		internal void OnSegmentGroupCoveredChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(SegmentGroupCoveredChanged != null)
				{
					SegmentGroupCoveredChanged(this, e);
				}
			}
		}

		internal void OnSegmentGroupGroupTypeChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(SegmentGroupGroupTypeChanged != null)
				{
					SegmentGroupGroupTypeChanged(this, e);
				}
			}
		}

		internal void OnSegmentGroupInnerRadiusChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(SegmentGroupInnerRadiusChanged != null)
				{
					SegmentGroupInnerRadiusChanged(this, e);
				}
			}
		}

		internal void OnSegmentGroupOuterRadiusChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				CalculationResultsValid = false;

				if(SegmentGroupOuterRadiusChanged != null)
				{
					SegmentGroupOuterRadiusChanged(this, e);
				}
			}
		}

		/// <summary>
		/// Visibility only forwards the event, even though it affects which segments ResetLimits
		/// uses.
		/// </summary>
		internal void OnSegmentGroupVisibleChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(SegmentGroupVisibleChanged != null)
				{
					SegmentGroupVisibleChanged(this, e);
				}
			}
		}

		internal void OnSegmentGroupLeakageCurrentChanged(SegmentGroupEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(SegmentGroupLeakageCurrentChanged != null)
				{
					SegmentGroupLeakageCurrentChanged(this, e);
				}
			}
		}

		internal void OnSegmentAdded(SegmentEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				// Segment additions, removals and endpoint moves all run the full refresh before
				// the event, so subscribers see updated numbers, bounds and points.
				UpdateSegments();

				if(SegmentAdded != null)
				{
					SegmentAdded(this, e);
				}
			}
		}

		internal void OnSegmentRemoved(SegmentEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				UpdateSegments();

				if(SegmentRemoved != null)
				{
					SegmentRemoved(this, e);
				}
			}
		}

		/// <summary>
		/// Only forwarded; SetSegmentNumbers is the place that assigns these numbers.
		/// </summary>
		internal void OnSegmentNumberChanged(SegmentEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(SegmentNumberChanged != null)
				{
					SegmentNumberChanged(this, e);
				}
			}
		}

		internal void OnSegmentStartLocationChanged(SegmentEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				UpdateSegments();

				if(SegmentStartLocationChanged != null)
				{
					SegmentStartLocationChanged(this, e);
				}
			}
		}

		internal void OnSegmentEndLocationChanged(SegmentEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				UpdateSegments();

				if(SegmentEndLocationChanged != null)
				{
					SegmentEndLocationChanged(this, e);
				}
			}
		}

		internal void OnEarthGridNameChanged(EarthGridEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(EarthGridNameChanged != null)
				{
					EarthGridNameChanged(this, e);
				}
			}
		}

		internal void OnSystemFrequencyChanged(EarthGridEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(SystemFrequencyChanged != null)
				{
					SystemFrequencyChanged(this, e);
				}
			}
		}

		internal void OnCalculationResultsValidChanged(EarthGridEventArgs e)
		{
			if(myBulkUpdateCallStackSize == 0)
			{
				if(CalculationResultsValidChanged != null)
				{
					CalculationResultsValidChanged(this, e);
				}
			}
		}

		/// <summary>
		/// Runs the same rebuild as UpdateSegments but leaves CalculationResultsValid as it was, so
		/// a loaded validity flag survives.
		/// </summary>
		internal void Loaded()
		{
			SetSegmentNumbers();
			ResetLimits();
			UpdateDisplayPoints();
		}

		/// <summary>
		/// Returns every conflict between the proposed segment and all existing segments, sorted by
		/// the collection's own ordering.
		/// </summary>
		public IntersectionCollection GetIntersections(Segment proposedSegment, SegmentGroup proposedSegmentGroup)
		{
			IntersectionCollection intersections = new IntersectionCollection(proposedSegment, proposedSegmentGroup);

			foreach(var segmentGroup in SegmentGroups)
			{
				// Clearance is the sum of the two groups' outer radii, so conductors of radius
				// 0.01 and 0.02 must be at least 0.03 apart.
				double minimumPermissableDistanceBetweenConductors = segmentGroup.OuterRadius + proposedSegmentGroup.OuterRadius;

				foreach(var segment in segmentGroup.Segments)
				{
					var intersection = segment.Intersects(proposedSegment, minimumPermissableDistanceBetweenConductors);

					if(intersection != null)
					{
						// Endpoint and invalid contacts are kept as reported, and a null result
						// means no contact.
						if(intersection.IntersectionType == IntersectionType.EndPoint || intersection.IntersectionType == IntersectionType.Invalid)
						{
							intersections.Add(intersection);
						}
						else if(intersection.IntersectionType == IntersectionType.Valid)
						{
							// A crossing otherwise accepted as valid is turned into an invalid one
							// when one group is a stake and the other a pipe, in either order.
							if(proposedSegmentGroup.GroupType == SegmentGroupType.Stake && segmentGroup.GroupType == SegmentGroupType.Pipe
								|| proposedSegmentGroup.GroupType == SegmentGroupType.Pipe && segmentGroup.GroupType == SegmentGroupType.Stake)
							{
								intersections.Add(new Intersection(intersection.ProposedSegment, intersection.IntersectedSegment, IntersectionType.Invalid, intersection.IntersectedSegmentIntersectionPoint, intersection.ProposedSegmentIntersectionPoint));
							}
							else
							{
								intersections.Add(intersection);
							}
						}
					}
				}
			}

			intersections.Sort();

			return intersections;
		}

	}

}
