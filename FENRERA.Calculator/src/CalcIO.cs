#region USING DIRECTIVES

using FENRERA.DataContexts;
using FENRERA.Entities;
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;
using FENRERA.Calculator.DerivedInputs;

#endregion

namespace FENRERA.Calculator
{
	/// <summary>
	/// Calculation Entry Point into the FENRERA Calculator.
	/// The domain model that qualifies an Input to have pole type and Embedment, yielding and Output
	/// </summary>
	public class CalcIO
	{

		#region -  Privates  -

		/// <summary>
		/// This is true only when the batch constructor is used. In that mode no pole stepping is
		/// done and the depth search is binary.
		/// </summary>
		bool myBatchProcessMode = false;

		private const double GEOTECH_REDUCTION_FACTOR = 1.0; // made redundant
		private const double ULTIMATE_AXIAL = 10.0;
		private const double ULTIMATE_NUM_CYCLES = 50.0;
		private const double DEFAULT_BETA = 0.5;
		private const int DEFAULT_MAX_ITERATIONS = 500;
		private const double DEFAULT_YTOL = 0.001;
		private const double DEFAULT_STIFFTOL = 0.001;
		private const double DEFAULT_PSTIFFTOL = 0.001;
		private const double SERVICIBILITY_FACTOR = 0.6;
		private const double PERMANENT_FACTOR = 0.3;
		private const int COM624 = 1;
		private const int kDiam = 2;
		private const int NUM_SEGMENTS = 50;
		private const int MAX_NUM_SOIL_LAYERS = 21;
		private const int NUM_RESULT_FIELDS = 11;

		private const double POLE_INCREMENT_SIZE_LARGE = 0.1;
		private const double POLE_INCREMENT_REDUCE_DELTA_LARGE = 0.2;
		private const double POLE_INCREMENT_SIZE_SMALL = 0.05;
		private const double POLE_INCREMENT_REDUCE_DELTA_SMALL = 0.15;

		private Input myInput;
		private Scenario myUltimateScenario;
		private StrengthReductionFactor myUltimateSRF;
		private FENRERA_DB myDB;
		private double myPoleSizeIncrement;
		private double myPoleSizeIncrementReduceDelta;

		/// <summary>
		/// Concrete_RC_Data is not read in this class.
		/// </summary>
		private static int[,] Concrete_RC_Data = new int[,] { { 6, 150, 44000, 7500 }, { 10, 225, 44000, 7500 },
																  { 16, 240, 45000, 9000 }, { 24, 315, 46000, 10000 },
																  { 32, 315, 47000, 11000 }, { 40, 360, 48000, 12000 },
																  { 60, 405, 49000, 13000 }, { 80, 450, 51000, 16000 },
																  { 100, 495, 55000, 20000 } };

		/// <summary>
		/// Initialise default Pole size to be used when the required pole length is changing or stepping up to a new size
		/// </summary>
		public bool UseLargePoleIncrements { get; set; }

		/// <summary>
		/// Validity of calculator call or the outcome of the current calculation. ie if a valid pole is not found (it has not succeeded).
		/// </summary>
		public bool CalculationStatus { get; set; }
		/// <summary>
		/// There is a fixed slot count of 21. Soil layers beyond 21 are dropped by Initialise, and
		/// PY_624 counts at most 21 layers.
		/// </summary>
		private SoilDataCalcEntry[] SoilDataA;		//Array of Soil Data Calculated Entries.

		/// <summary>
		/// Ultimate Moment
		/// </summary>
		public double Ultimate_M { get; set; }
		/// <summary>
		/// Ultimate Axial
		/// </summary>
		public double Ultimate_N { get; set; }
		/// <summary>
		/// Ultimate Vertical
		/// </summary>
		public double Ultimate_V { get; set; }
		/// <summary>
		/// Serviceability Moment
		/// </summary>
		public double Serv_M { get; set; }
		/// <summary>
		/// Serviceability Axial
		/// </summary>
		public double Serv_N { get; set; }
		/// <summary>
		/// Serviceability Vertical
		/// </summary>
		public double Serv_V { get; set; }
		/// <summary>
		/// Sustained Moment
		/// </summary>
		public double Perm_M { get; set; }
		/// <summary>
		/// Sustained Axial
		/// </summary>
		public double Perm_N { get; set; }
		/// <summary>
		/// Sustained Vertcal
		/// </summary>
		public double Perm_V { get; set; }

		/// <summary>
		/// Ultimate defection limit at ground line to limit the pole stiffness.
		/// </summary>
		public double Ultimate_GL_DeflectionLimit { get; set; }
		/// <summary>
		/// Ultimate rotation limit at ground line to limit the pole stiffness.
		/// </summary>
		public double Ultimate_GL_RotationLimit { get; set; }

		/// <summary>
		/// Ultimate deflection result at ground line.
		/// </summary>
		public double Ultimate_GL_DeflectionResult { get; set; }
		/// <summary>
		/// Ultimate rotation result at ground line.
		/// </summary>
		public double Ultimate_GL_RotationResult { get; set; }

		/// <summary>
		/// Ultimate percent rotation from pole stiffness.
		/// </summary>
		public double Ultimate_PercentRotationFromPoleStiffness { get; set; }

		/// <summary>
		/// Serviceability defection limit at ground line to limit the pole stiffness.
		/// </summary>
		public double Serv_GL_DeflectionLimit { get; set; }
		/// <summary>
		/// Serviceability rotation limit at ground line to limit the pole stiffness.
		/// </summary>
		public double Serv_GL_RotationLimit { get; set; }
		/// <summary>
		/// Serviceability deflection result at ground line.
		/// </summary>
		public double Serv_GL_DeflectionResult { get; set; }
		/// <summary>
		/// Serviceability rotation result at ground line.
		/// </summary>
		public double Serv_GL_RotationResult { get; set; }
		/// <summary>
		/// Serviceability percent rotation from pole stiffness.
		/// </summary>
		public double Serv_PercentRotationFromPoleStiffness { get; set; }


		/// <summary>
		/// Permanent defection limit at ground line to limit the pole stiffness.
		/// </summary>
		public double Perm_GL_DeflectionLimit { get; set; }
		/// <summary>
		/// Permanent rotation limit at ground line to limit the pole stiffness.
		/// </summary>
		public double Perm_GL_RotationLimit { get; set; }
		/// <summary>
		/// Permanent deflection result at ground line.
		/// </summary>
		public double Perm_GL_DeflectionResult { get; set; }
		/// <summary>
		/// Permanent rotation result at ground line.
		/// </summary>
		public double Perm_GL_RotationResult { get; set; }
		/// <summary>
		/// Permanent percent rotation from pole stiffness.
		/// </summary>
		public double Perm_PercentRotationFromPoleStiffness { get; set; }
		

		/// <summary>
		/// Operational mode to continue calculation loop 
		/// </summary>
		private ScenarioEnum myGoverningLimit;

		/// <summary>
		/// The derived pole for current calculation step.
		/// </summary>
		public DerivedPole DerivedPole;
		/// <summary>
		/// The original derived pole pole data.
		/// </summary>
		public DerivedPole DerivedPoleOriginal;

		#endregion
		#region -  Public Methods  -

		/// <summary>
		/// CalcIO contructor for setting up class variables.
		/// </summary>
		/// <param name="input">Input object determines the request to which we are about to calculate.</param>
		/// <param name="calcUltimate">To determine whether the ultimate calculation is requried.</param>
		public CalcIO(FENRERA.Entities.Input input, bool calcUltimate)
		{
			myInput = input;
			// This class owns a fresh context here. The batch constructor shares the caller's
			// context so that many runs reuse one connection.
			myDB = new FENRERA_DB();

			//Instantiate the pole data calc fields
			SoilDataA = new SoilDataCalcEntry[MAX_NUM_SOIL_LAYERS];
			for (int i = 0; i < MAX_NUM_SOIL_LAYERS; i++)
			{
				SoilDataA[i] = new SoilDataCalcEntry();
			}
			myGoverningLimit = ScenarioEnum.None;
			myBatchProcessMode = false;
		}

		/// <summary>
		/// Constructor for database open FenreraDb to prevent multiple connection for the batch calculations.
		/// </summary>
		public CalcIO(Input input, FENRERA_DB db)
		{
			myInput = input;
			myDB = db;

			//Instantiate the pole data calc fields
			SoilDataA = new SoilDataCalcEntry[MAX_NUM_SOIL_LAYERS];
			for (int i = 0; i < MAX_NUM_SOIL_LAYERS; i++)
			{
				SoilDataA[i] = new SoilDataCalcEntry();
			}
			myGoverningLimit = ScenarioEnum.None;
			myBatchProcessMode = true;
		}

		/// <summary>
		/// Initialise initial variables based on input values passed into the default constructor, catch up on default vales not set.
		/// </summary>
		public void Initialise()
		{
			// Setup methods variables
			if (UseLargePoleIncrements)
			{
				myPoleSizeIncrement = POLE_INCREMENT_SIZE_LARGE;
				myPoleSizeIncrementReduceDelta = POLE_INCREMENT_REDUCE_DELTA_LARGE;
			}
			else
			{
				myPoleSizeIncrement = POLE_INCREMENT_SIZE_SMALL;
				myPoleSizeIncrementReduceDelta = POLE_INCREMENT_REDUCE_DELTA_SMALL;
			}

			//get the ultimate scenario from database
			myUltimateScenario = myDB.Scenarios.Where(s => s.ScenarioEnum == Entities.ScenarioEnum.Ultimate).FirstOrDefault();

			// take a copy of the requested pole for the derived pole from input
			DerivedPole = new DerivedPole(myInput.Pole, myDB, UseLargePoleIncrements);

			// get the SRF value from database
			myUltimateSRF = myDB.StrengthReductionFactors.Where(s => s.PoleTypeID == DerivedPole.RequestedPole.PoleTypeID && s.ScenarioID == myUltimateScenario.Id).FirstOrDefault();

			// Initialise the derived pole class
			DerivedPole.AssignInitialValues(null);
			// Derived values must be set before the soil loop, because PYIterate reads
			// MinimumEmbedmentDepth and LatPile reads the ground and butt elevations.
			DerivedPole.DetermineDerivedValuesInitial();

			// the Soil Layers are anomalous to all other classes and tables.
			// It's been written in a single threaded, synchronous legacy style property is using methods/functions that dont align with the refactored code architecture.
			for (int i = 0; i < myInput.ListSoilLayers.Count; i++)
			{
				if (i < MAX_NUM_SOIL_LAYERS)
				{
					SoilDataA[i].arg1_BaseDepth = myInput.ListSoilLayers[i].BaseDepth;
					// Missing cohesion, friction angle or eps50 is taken as 0. This can make clay
					// formulas that divide by cohesion give Infinity.
					SoilDataA[i].arg2_Cohesion = myInput.ListSoilLayers[i].SoilStrength.Cohesion == null ? 0.0 : (double)myInput.ListSoilLayers[i].SoilStrength.Cohesion;
					SoilDataA[i].arg3_FrictionAngle = myInput.ListSoilLayers[i].SoilStrength.FrictionAngle == null ? 0.0 : (double)myInput.ListSoilLayers[i].SoilStrength.FrictionAngle;
					SoilDataA[i].arg4_Density = myInput.ListSoilLayers[i].SoilStrength.DerivedDensity(myInput.ListSoilLayers[i].BaseDepth, myInput.WaterTableDepthDerived);
					SoilDataA[i].arg5_Eps50 = myInput.ListSoilLayers[i].SoilStrength.Eps50 == null ? 0.0 : (double)myInput.ListSoilLayers[i].SoilStrength.Eps50;
					SoilDataA[i].arg6_SoilType = myInput.ListSoilLayers[i].SoilStrength.SoilType2;
					SoilDataA[i].arg7_InitialStiffness = myInput.ListSoilLayers[i].SoilStrength.DerivedInitialStiffness(myInput.ListSoilLayers[i].BaseDepth, myInput.WaterTableDepthDerived);
				}
			}

			// set the initial deflection limit value for updating in the calculation methods
			Limit criticality_limit = myDB.Limits.Where(l => l.CriticalityID == myInput.CriticalityID).FirstOrDefault();

			if (criticality_limit != null)
			{
				// The limits are stored in mm and kept in m, so 25 mm becomes 0.025. Rotation
				// limits are used as given, in degrees. With no matching criticality row, every
				// limit stays 0 and no depth can pass.
				Perm_GL_DeflectionLimit = criticality_limit.PermDeflectionLimit / 1000.0; // limit is taking in mm
				Perm_GL_RotationLimit = criticality_limit.PermRotationLimit;

				Serv_GL_DeflectionLimit = criticality_limit.ServDeflectionLimit / 1000.0; // limit is taking in mm
				Serv_GL_RotationLimit = criticality_limit.ServRotationLimit;

				Ultimate_GL_DeflectionLimit = criticality_limit.UltDeflectionLimit / 1000.0; // limit is taking in mm
				Ultimate_GL_RotationLimit = criticality_limit.UltRotationLimit;
			}
		}

		/// <summary>
		/// Determine the pole dimensions for an Input built by the UI/DataStore and return it.
		/// </summary>
		/// <param name="userId"></param>
		/// <returns>An Output built for the Input by applying the FENRERA Calculator.</returns>
		public Entities.Output PYIterate(Guid? userId)
		{
			bool ValidPoleFound = true;
			double PDepthServ = 0.0;
			double PDepthUlt = 0.0;

			// Every interactive search starts from the pole's minimum depth. Each scenario then
			// only moves the depth deeper, or moves to a larger pole, from the point left by the
			// one before.
			DerivedPole.RequiredEmbedmentDepth = DerivedPole.MinimumEmbedmentDepth;
			myGoverningLimit = ScenarioEnum.Serviceability;

			if (myInput.CheckUltimate)
			{
				// Ultimate runs first when asked for. Serviceability and Permanent then continue
				// from its depth and pole.
				ValidPoleFound = DeriveScenarioResults(Entities.ScenarioEnum.Ultimate);
				PDepthUlt = DerivedPole.RequiredEmbedmentDepth;
				myGoverningLimit = ScenarioEnum.Ultimate;
			}

			if (ValidPoleFound)
			{
				ValidPoleFound = DeriveScenarioResults(Entities.ScenarioEnum.Serviceability);
				if (ValidPoleFound)
				{
					PDepthServ = DerivedPole.RequiredEmbedmentDepth;
					ValidPoleFound = DeriveScenarioResults(Entities.ScenarioEnum.Permanent);
					if (ValidPoleFound)
					{
						// Permanent may have forced a deeper depth or a new pole. Serviceability
						// is run again so its stored results match the final depth.
						if (DerivedPole.RequiredEmbedmentDepth != PDepthServ)
						{
							ValidPoleFound = DeriveScenarioResults(Entities.ScenarioEnum.Serviceability);
						}

						// Ultimate is likewise run again when the final depth differs from the one
						// it was found at. This run is skipped when the ultimate check is off.
						if (myInput.CheckUltimate && DerivedPole.RequiredEmbedmentDepth != PDepthUlt)
						{
							ValidPoleFound = DeriveScenarioResults(Entities.ScenarioEnum.Ultimate);
						}
					}
				}
			}

			return ConstructOutputObject(userId, ValidPoleFound);
		}

		/// <summary>
		/// Determine the pole limits for an Input built by the UI/DataStore and return it.
		/// </summary>
		/// <returns>An Output built for the Input by applying the FENRERA Calculator.</returns>
		public Entities.BatchOutput PYIterateBatch()
		{
			double? PDepthServ = null;
			double? PDepthSust = null;
			double? PDepthUlt = null;

			// Initialise the search area for the pole length, has to be above the minimum required depth
			DerivedPole.RequiredEmbedmentDepth = 0.5;

			if (DeriveScenarioResultsBatch(Entities.ScenarioEnum.Permanent))
			{
				// The depth is not reset after the Permanent search. The next search sets its own
				// starting depth, so leaving it in place is harmless.
				PDepthSust = DerivedPole.RequiredEmbedmentDepth;
			}

			if (DeriveScenarioResultsBatch(Entities.ScenarioEnum.Serviceability))
			{
				PDepthServ = DerivedPole.RequiredEmbedmentDepth;
				DerivedPole.RequiredEmbedmentDepth = 0.5;
			}

			if (DeriveScenarioResultsBatch(Entities.ScenarioEnum.Ultimate))
			{
				PDepthUlt = DerivedPole.RequiredEmbedmentDepth;
				DerivedPole.RequiredEmbedmentDepth = 0.5;
			}

			return ConstructBatchOutputObject(PDepthServ, PDepthSust, PDepthUlt);
		}
		#endregion

		#region -  Private Methods  -

		/// <summary>
		/// Derive Pole Dimmensions that meet the limits structure.
		/// </summary>
		/// <param name="scenario">Scenario full fields base record object for permanent, serviceability and ultimate.</param>
		/// <returns></returns>
		private bool DeriveScenarioResults(Entities.ScenarioEnum scenario)
		{
			bool Found = false;
			bool PoleOK = false;
			bool ValidPole = true;

			double Y = 0.0;
			double PlDefl = 0.0;
			double PcDefl = 0.0;
			double CRotn = 0.0;
			double Rotn = 0.0;
			double Angle = 0.0;
			double SCM = 0.0;
			double PerCent = 0.0;

			// get the appropriate deflection and rotation limits for the scenario type
			switch (scenario)
			{
				case Entities.ScenarioEnum.Ultimate:
					PcDefl = this.Ultimate_GL_DeflectionLimit;
					Rotn = this.Ultimate_GL_RotationLimit;
					break;
				case Entities.ScenarioEnum.Serviceability:
					PcDefl = this.Serv_GL_DeflectionLimit;
					Rotn = this.Serv_GL_RotationLimit;
					break;
				case Entities.ScenarioEnum.Permanent:
					PcDefl = this.Perm_GL_DeflectionLimit;
					Rotn = this.Perm_GL_RotationLimit;
					break;
			}

			do
			{
				// check that our minimum distance from ground line to pole top is being met
				if (!myBatchProcessMode)
				{
					// Only in interactive mode, poles are stepped up in size until enough length
					// stands above ground. A null start depth lets AssignInitialValues pick its
					// own default.
					while (DerivedPole.GroundLineToPoleTop < myInput.MinDistanceGroundlineToTop)
					{
						if (!GetNextSizePole(null))
						{
							ValidPole = false;
							break;
						}
					}
					if (!ValidPole)
					{
						break;
					}
				}

				/* Now compute pole limits at ground level
				Use LatPile routine to find Deflection, Rotation and Moment at 3 points near the ground
				level (current depth-.001, current depth, and .001 above current depth). If these limits
				are reached, keep the current pole and depth. If the rotation limit, deflection limit, and
				the moment limit due to pole deflection are reached, keep the current pole and depth. (Note:
				The rotation calculated here is the rotation of the pole in addition to the angle associated
				with the pole's deflection at the ground {i.e., pyRot - pyMoment/(El at Ele)} )
				If any limit is not reached, repeat for next depth.
				______________________________________________________________________________*/
				// first call to Latpile
				//Using the 'out' parameter to retrieve whether the calculation succeeded
				double[,] LatPileResult = LatPile(out Found, 3, 1, scenario);
				// calc rotation
				double PrRot = Math.Atan((LatPileResult[0, 1] - LatPileResult[1, 1]) / Math.Abs(LatPileResult[1, 0])) * 180 / Math.PI;
				// Y is the mean slope in degrees over the two node intervals, taken from rows 0, 1
				// and 2 of the LatPile result. Column 0 holds depth and column 1 holds deflection.
				// A deflection drop of 0.001 over 0.04 m gives atan(0.025), which is about 1.43
				// degrees.
				double Buff = Math.Atan((LatPileResult[1, 1] - LatPileResult[2, 1]) / (Math.Abs(LatPileResult[2, 0] - LatPileResult[1, 0]))) * 180 / Math.PI;
				Y = (PrRot + Buff) / 2;
				PlDefl = LatPileResult[0, 1];
				// work out the current mx based on the scenario
				switch (scenario)
				{
					case Entities.ScenarioEnum.Ultimate:
						SCM = Ultimate_M;
						break;
					case Entities.ScenarioEnum.Serviceability:
						SCM = Serv_M;
						break;
					case Entities.ScenarioEnum.Permanent:
						SCM = Perm_M;
						break;
				}
				// Angle is the rotation that the pole's own bending stiffness accounts for, in
				// degrees. It is taken away from Y so that only rotation from soil movement is
				// checked against the limit. A negative remainder is clamped to 0.
				Angle = (SCM / DerivedPole.ElGroundline) * 180.0 / Math.PI;
				CRotn = (Y - Angle) > 0.0 ? Y - Angle : 0.0;
				// PerCent becomes Infinity or NaN when Y is zero. The value is stored as it is.
				PerCent = (Angle / Y) * 100.0;
				// determine if the calculation passes the criticallity limits before potentially iterating the pole size
				if (Found && (PlDefl > 0.0 && CRotn >= 0.0) && (PlDefl <= PcDefl && CRotn <= Rotn))
				{
					PoleOK = true;
				}
				else
				{
					// keep on iterating the embedment depth until calc passes or we hit either the max iteration count
					// or the max possible embedment depth for the current pole going active
					do
					{
						// iterate the required embedment depth
						DerivedPole.RequiredEmbedmentDepth += myPoleSizeIncrement;
						// Derived pole values such as ElGroundline depend on the depth, so they
						// must be recomputed before LatPile reads them.
						DerivedPole.DetermineDerivedValuesRecalc(DerivedPole.RequiredEmbedmentDepth);
						// The governing limit is the last scenario that forced the depth deeper. A
						// scenario that passes on its first try does not change it.
						myGoverningLimit = scenario;
						LatPileResult = LatPile(out Found, 3, 1, scenario);
						// calc rotation
						PrRot = Math.Atan((LatPileResult[0, 1] - LatPileResult[1, 1]) / Math.Abs(LatPileResult[1, 0])) * 180 / Math.PI;
						Buff = Math.Atan((LatPileResult[1, 1] - LatPileResult[2, 1]) / Math.Abs(LatPileResult[2, 0] - LatPileResult[1, 0])) * 180 / Math.PI;
						Y = (PrRot + Buff) / 2;
						PlDefl = LatPileResult[0, 1];
						// work out the current mx based on the scenario
						switch (scenario)
						{
							case Entities.ScenarioEnum.Ultimate:
								SCM = Ultimate_M;
								break;
							case Entities.ScenarioEnum.Serviceability:
								SCM = Serv_M;
								break;
							case Entities.ScenarioEnum.Permanent:
								SCM = Perm_M;
								break;
						}
						Angle = (SCM / DerivedPole.ElGroundline) * 180.0 / Math.PI;
						CRotn = (Y - Angle) > 0.0 ? Y - Angle : 0.0;
						PerCent = (Angle / Y) * 100.0;
						// determine if the calculation passes the criticallity limits before potentially iterating the pole size
						if (Found && (PlDefl > 0.0 && CRotn >= 0.0) && (PlDefl <= PcDefl && CRotn <= Rotn))
						{
							PoleOK = true;
						}
					}
					while (CurrentEmbedmentDepthIsValid(DerivedPole, myInput) && !PoleOK) ;

					// if batch process dont bother iterating the pole size up to calculate limit
					if (myBatchProcessMode)
					{
						if (PoleOK)
						{
							break;
						}

						ValidPole = false;
						break;
					}

					// if the pole size failed to meet the limits then we need to increase the pole size and start the process again
					if (!PoleOK)
					{
						// The next pole size starts a little shallower than where the last size
						// failed. With large steps this is 0.2 m back, and with small steps 0.15
						// m, because a longer pole may pass at a smaller depth.
						double newStartEmbedmentDepth = (DerivedPole.RequiredEmbedmentDepth - myPoleSizeIncrementReduceDelta);
						if (!GetNextSizePole(newStartEmbedmentDepth))
						{
							ValidPole = false;
							break;
						}

						myGoverningLimit = scenario;
					}
				}
			}
			while (!PoleOK);

			if (ValidPole)
			{
				// now set the results incase we iterate to get an ultimate result.
				// between the scenario iterations we override the requested pole and depth if we have a calculated valid value.
				switch (scenario)
				{
					case Entities.ScenarioEnum.Ultimate:
						Ultimate_GL_RotationResult = CRotn;
						Ultimate_GL_DeflectionResult = PlDefl;
						Ultimate_PercentRotationFromPoleStiffness = PerCent;
						break;
					case Entities.ScenarioEnum.Serviceability:
						Serv_GL_RotationResult = CRotn;
						Serv_GL_DeflectionResult = PlDefl;
						Serv_PercentRotationFromPoleStiffness = PerCent;
						break;
					case Entities.ScenarioEnum.Permanent:
						Perm_GL_RotationResult = CRotn;
						Perm_GL_DeflectionResult = PlDefl;
						Perm_PercentRotationFromPoleStiffness = PerCent;
						break;
				}
			}

			return ValidPole;
		}

		/// <summary>
		/// Checks if the current embedment depth has gone past the max capable for the current pole to be active.
		/// </summary>
		/// <param name="derivedPole">An object representing the current deployment of the pole for the calculation currently being done.</param>
		/// <param name="input">An object representing the requested criteria and elements of the calculation.</param>
		/// <returns>A boolean determining if the current pole can go below ground and still be active.</returns>
		private bool CurrentEmbedmentDepthIsValid(DerivedPole derivedPole, Entities.Input input)
		{
			bool result = false;
			if (derivedPole != null && input != null)
			{
				// to remove possible floating point issues due to increment diffs we need to round the current embedment depth to 1 dp
				double currentEmbedmentDepth = Math.Round(derivedPole.RequiredEmbedmentDepth, 1);
				if (derivedPole.GroundLineToPoleTop >= input.MinDistanceGroundlineToTop && currentEmbedmentDepth < derivedPole.MaximumEmbedmentDepth)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Derive Pole Dimmensions, using increasingly decreased embedment depths in a binary search algorithm.
		/// This method is designed for independent batch calculation and it is efficient in calculation workload.
		/// </summary>
		/// <param name="scenario"></param>
		/// <returns></returns>
		private bool DeriveScenarioResultsBatch(Entities.ScenarioEnum scenario)
		{
			//Set up some variables:
			double PlDefl = 0.0; // Deflection calc
			double PcDefl = 0.0; // Deflection Limit
			double CRotn = 0.0; //Rotation Calc
			double Rotn = 0.0; //Rotation Limit
			double ScenM = 0.0; //Moment of the scenario

			//Initialise the search delta for binary search algorithm.
			double PoleIncrementDelta = POLE_INCREMENT_SIZE_SMALL;
			//Initialise the lo and hi converging points for a 0.5 minimum embedment depth
			//Hi value is derived by the max pole size available less MDGL
			double Lo = 0.5;
			// The upper bound is the deepest the requested pole can be set while keeping the
			// minimum length above ground. A 12 m pole that needs 9 m above ground gives Hi = 3.0
			// m.
			double Hi = DerivedPole.RequestedPole.Length - myInput.MinDistanceGroundlineToTop;

			// Reset the early termination flag
			bool ValidPole = false;
			//Initialise the result embedment depth
			double EmbDepthResultD = 0.0;
			double DefREsult = 0.0;
			double RotnResult = 0.0;

			// get the appropriate deflection and rotation limits for the scenario type
			switch (scenario)
			{
				case Entities.ScenarioEnum.Ultimate:
					PcDefl = Ultimate_GL_DeflectionLimit;
					Rotn = Ultimate_GL_RotationLimit;
					break;
				case Entities.ScenarioEnum.Serviceability:
					PcDefl = Serv_GL_DeflectionLimit;
					Rotn = Serv_GL_RotationLimit;
					break;
				case Entities.ScenarioEnum.Permanent:
					PcDefl = Perm_GL_DeflectionLimit;
					Rotn = Perm_GL_RotationLimit;
					break;
			}

			//binary search begin for Derived Embedment Depth, to search for the high point how deep the given pole needs to go into the ground to engage limit.
			DerivedPole.RequiredEmbedmentDepth = Lo;
			DerivedPole.DetermineDerivedValuesRecalc(DerivedPole.RequiredEmbedmentDepth);
			// If 0.5 m already passes, that depth is taken and no search is run.
			bool DeflectionCalculation = CallLatPile(scenario, out PlDefl, PcDefl, out CRotn, Rotn, ref ScenM);
			// distance of 0.5m is deeper than the pole required.
			if (DeflectionCalculation)
			{
				EmbDepthResultD = DerivedPole.RequiredEmbedmentDepth;
				DefREsult = PlDefl;
				RotnResult = CRotn;
				ValidPole = true;
			}
			else
			{
				DerivedPole.RequiredEmbedmentDepth = Hi;
				DerivedPole.DetermineDerivedValuesRecalc(DerivedPole.RequiredEmbedmentDepth);

				//Binary search is only appropriate when the maximum embedment depth that has been indentify of the pole engages the limit.
				DeflectionCalculation = CallLatPile(scenario, out PlDefl, PcDefl, out CRotn, Rotn, ref ScenM);
				// If even Hi fails, no depth on this pole meets the limit. ValidPole stays false
				// and the scenario's depth is reported as null.
				if (DeflectionCalculation)
				{
					//Max embedment depth is deep enough to engage the limit
					EmbDepthResultD = DerivedPole.RequiredEmbedmentDepth;
					DefREsult = PlDefl;
					RotnResult = CRotn;

					// binary search analyses the mid point of the given range.
					do
					{
						double Mid = (Lo + Hi) / 2;

						//Exit the loop if all possible depths between Lower Point and Mid has been checked.
						if (Mid - Lo < PoleIncrementDelta)
						{
							ValidPole = true;
						}
						else
						{
							DerivedPole.RequiredEmbedmentDepth = Mid;
							DerivedPole.DetermineDerivedValuesRecalc(DerivedPole.RequiredEmbedmentDepth);
							DeflectionCalculation = CallLatPile(scenario, out PlDefl, PcDefl, out CRotn, Rotn, ref ScenM);
							if (DeflectionCalculation)
							{
								//Not engage the deflection limit, therefore interate the Embedment Depth smaller than mid pt.
								EmbDepthResultD = DerivedPole.RequiredEmbedmentDepth;
								DefREsult = PlDefl;
								RotnResult = CRotn;

								// shift the depth to the next batch and try with lower increments to see if limit is engaged.
								Hi = Mid;
							}
							else
							{
								//Domain is for values where embedment depth is higher than mid pt.
								Lo = Mid;
							}
						}
					} while (!ValidPole);
				}
			}

			if (ValidPole)
			{
				// now set the results incase we iterate to get an ultimate result.
				// between the scenario iterations we override the requested pole and depth if we have a calculated valid value.
				DerivedPole.RequiredEmbedmentDepth = EmbDepthResultD;

				switch (scenario)
				{
					case Entities.ScenarioEnum.Ultimate:
						Ultimate_GL_RotationResult = RotnResult;
						Ultimate_GL_DeflectionResult = DefREsult;
						break;
					case Entities.ScenarioEnum.Serviceability:
						Serv_GL_RotationResult = RotnResult;
						Serv_GL_DeflectionResult = DefREsult;
						break;
					case Entities.ScenarioEnum.Permanent:
						Perm_GL_RotationResult = RotnResult;
						Perm_GL_DeflectionResult = DefREsult;
						break;
				}
			}

			return ValidPole;
		}

		/// <summary>
		/// A method to invoked LatPile for derived result.
		/// </summary>
		/// <param name="scenario"></param>
		/// <param name="deflectionResult"></param>
		/// <param name="deflectionLimit"></param>
		/// <param name="rotationResultMinusAngleCalc"></param>
		/// <param name="rotationLimit"></param>
		/// <param name="scen_M"></param>
		/// <returns></returns>
		private bool CallLatPile(Entities.ScenarioEnum scenario, out double deflectionResult, double deflectionLimit, out double rotationResultMinusAngleCalc, double rotationLimit, ref double scen_M)
		{
			bool CalculationResult = false;
			bool FoundSuccessLatPile = false;
			//Using the 'out' parameter to retrieve whether the calculation succeeded.
			double[,] LatPileCmdResult = LatPile(out FoundSuccessLatPile, 3, 1, scenario);
			// calc rotation
			double PrRot = Math.Atan((LatPileCmdResult[0, 1] - LatPileCmdResult[1, 1]) / Math.Abs(LatPileCmdResult[1, 0])) * 180 / Math.PI;
			double Buff = Math.Atan((LatPileCmdResult[1, 1] - LatPileCmdResult[2, 1]) / (Math.Abs(LatPileCmdResult[2, 0] - LatPileCmdResult[1, 0]))) * 180 / Math.PI;
			double Result = (PrRot + Buff) / 2;
			deflectionResult = LatPileCmdResult[0, 1];
			// work out the current mx based on the scenario
			switch (scenario)
			{
				case Entities.ScenarioEnum.Ultimate:
					scen_M = Ultimate_M;
					break;
				case Entities.ScenarioEnum.Serviceability:
					scen_M = Serv_M;
					break;
				case Entities.ScenarioEnum.Permanent:
					scen_M = Perm_M;
					break;
			}
			double Angle = (scen_M / DerivedPole.ElGroundline) * 180.0 / Math.PI;
			rotationResultMinusAngleCalc = (Result - Angle) > 0.0 ? Result - Angle : 0.0;

			// determine if the calculation passes the criticallity limits before potentially iterating the pole size
			if (FoundSuccessLatPile && (deflectionResult > 0.0 && rotationResultMinusAngleCalc >= 0.0) && (deflectionResult <= deflectionLimit && rotationResultMinusAngleCalc <= rotationLimit))
			{
				CalculationResult = true;
			}

			return CalculationResult;
		}

		/// <summary>
		/// Construct output object for the calcs that return valid and invalid results.
		/// This output object is used for Input calculation output though - PYIterate methoc.
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="validPoleFound"></param>
		/// <returns></returns>
		private Output ConstructOutputObject(Guid? userId, bool validPoleFound)
		{
			Output output = new Output();
			output.InputID = myInput.Id;
			output.ProjectID = myInput.ProjectID;
			output.ValidCalc = validPoleFound;

			if (validPoleFound)
			{
				output.RequiredPoleID = DerivedPole.RequestedPole.Id;

				Entities.Scenario scenario = myDB.Scenarios.Where(s => s.ScenarioEnum == myGoverningLimit).FirstOrDefault();
				if (scenario != null)
				{
					output.GoverningLimitID = scenario.Id;
				}
			}

			output.RequiredEmbedmentDepth = DerivedPole.RequiredEmbedmentDepth;
			output.MinAugerSize = DerivedPole.MinimumBoreDiameter;

			output.Serv_GL_DeflectionResult = Serv_GL_DeflectionResult;
			output.Serv_GL_RotationResult = Serv_GL_RotationResult;
			output.Serv_GL_DeflectionLimit = Serv_GL_DeflectionLimit;
			output.Serv_GL_RotationLimit = Serv_GL_RotationLimit;
			output.Serv_PercentRotationFromPoleStiffness = Serv_PercentRotationFromPoleStiffness;

			output.Perm_GL_DeflectionResult = Perm_GL_DeflectionResult;
			output.Perm_GL_RotationResult = Perm_GL_RotationResult;
			output.Perm_GL_DeflectionLimit = Perm_GL_DeflectionLimit;
			output.Perm_GL_RotationLimit = Perm_GL_RotationLimit;
			output.Perm_PercentRotationFromPoleStiffness = Perm_PercentRotationFromPoleStiffness;

			if (myInput.CheckUltimate)
			{
				output.Ultimate_GL_DeflectionResult = Ultimate_GL_DeflectionResult;
				output.Ultimate_GL_RotationResult = Ultimate_GL_RotationResult;
				output.Ultimate_GL_DeflectionLimit = Ultimate_GL_DeflectionLimit;
				output.Ultimate_GL_RotationLimit = Ultimate_GL_RotationLimit;
				output.Ultimate_PercentRotationFromPoleStiffness = Ultimate_PercentRotationFromPoleStiffness;
			}

			switch (myGoverningLimit)
			{
				case Entities.ScenarioEnum.Ultimate:
					output.BendingMoment = Ultimate_M;
					break;
				case Entities.ScenarioEnum.Serviceability:
					output.BendingMoment = Serv_M;
					break;
				case Entities.ScenarioEnum.Permanent:
					output.BendingMoment = Perm_M;
					break;
				default:
					output.BendingMoment = null;
					break;
			}

			output.CalculatorVersion = FenreraCalculator.FENRERA_CALCULATOR_VERSION;
			output.CalculationsDate = System.DateTime.Now;
			output.UserID = userId;

			return output;
		}

		/// <summary>
		/// Construct a batch output object from parameters passed for the calcs that provides valid calc results.
		/// This output object is used within the context of batch cost calculation results required for database, especially
		/// for derived Egl given the cost estimator's inputs.
		/// This is significantly avoid the users to through manual guess-and-check method in UI calculation. That method can take hours
		/// to calculate all pole combinations and possible Input cost estimation scenarios.
		/// </summary>
		/// <param name="depthAtServ"></param>
		/// <param name="depthAtSust"></param>
		/// <param name="depthAtUlt"></param>
		/// <returns></returns>
		private BatchOutput ConstructBatchOutputObject(double? depthAtServ, double? depthAtSust, double? depthAtUlt)
		{
			BatchOutput output = new BatchOutput();
			output.PoleID = myInput.PoleID;
			output.CriticalityID = myInput.CriticalityID;
			output.BackfillTypeID = myInput.BackfillTypeID;
			output.SoilSymbolOccurrenceID = myInput.SoilSymbolOccurrence.Id;

			// determine valid calc
			if (depthAtServ != null && depthAtSust != null && depthAtUlt != null)
			{
				output.ValidCalc = true;
			}

			output.RequiredEmbedmentDepthServiceability = depthAtServ;
			output.RequiredEmbedmentDepthSustained = depthAtSust;
			output.RequiredEmbedmentDepthUltimate = depthAtUlt;

			if (depthAtServ != null)
			{
				output.Serv_GL_DeflectionResult = Serv_GL_DeflectionResult;
				output.Serv_GL_RotationResult = Serv_GL_RotationResult;
			}

			if (depthAtSust != null)
			{
				output.Perm_GL_DeflectionResult = Perm_GL_DeflectionResult;
				output.Perm_GL_RotationResult = Perm_GL_RotationResult;
			}

			if (depthAtUlt != null)
			{
				output.Ultimate_GL_DeflectionResult = Ultimate_GL_DeflectionResult;
				output.Ultimate_GL_RotationResult = Ultimate_GL_RotationResult;
			}

			return output;
		}

		#region - - LATPILE - -

		/// <summary>
		/// calculates nodal displacements, K factor and moment for a single pole.
		///</summary>
		///<param name="validCalc">result is not created (yet) and cannot be relied on for this call</param>
		///<param name="Out">This is use for OutputFile however since this is windows app hence this is not needed </param>
		///<param name="KOption">Set default value as 1; base of stiffness (1 = Elevation )</param>
		///<param name="scenario">Either Serviceability, Permanent or Ultimate limits that needs to be checked for the given pole</param>
		///<returns>result is not created (yet) and cannot be relied on for this call</returns>
		private double[,] LatPile(out bool validCalc, int Out, int KOption, Entities.ScenarioEnum scenario)
		{
			// assume success on entry
			validCalc = true;

			// initialise some loop or variables
			int K;
			int kNode;
			int It = 0;
			int iMax = 0;
			int IIP = 0;
			int NumNodes = 0;
			int LoadCase = 1;
			//Internal Variables:
			double epsAx = 0.0;
			double epsMx = 0.0;
			double SmRatio = 0.0;
			double AveYRatio = 0.0;
			double Pf1 = 0.0;

			// set the maximum iterations from constant
			iMax = DEFAULT_MAX_ITERATIONS;
			// set minimum difference between iterations
			epsAx = DEFAULT_YTOL; // eps(1)
			epsMx = DEFAULT_PSTIFFTOL; //eps(3)

			//Divide the length of pole to 50 increments of Hpole, Dpole, Ypole, and Soil related properties are re-calculated.
			NumNodes = 51;
			double[,] LaterPileResultArray = new double[NumNodes, NUM_RESULT_FIELDS];

			// set the shear, moment and axial load
			Ultimate_V = DerivedPole.RequestedPole.UltimateTipLoad * myUltimateSRF.Value;
			// Moment is the tip load times the length above ground, times the strength reduction
			// factor. A 10 kN load on a 12 m pole set 2 m deep with SRF 0.8 gives 80 kN·m. The
			// loads change with depth, so they are recomputed on every call.
			Ultimate_M = DerivedPole.RequestedPole.UltimateTipLoad * (DerivedPole.RequestedPole.Length - DerivedPole.RequiredEmbedmentDepth) * myUltimateSRF.Value;
			Ultimate_N = ULTIMATE_AXIAL;  // set to fixed value and remove later if needed

			// calculate serviceability loads based on factor of the ultimate loads
			Serv_V = SERVICIBILITY_FACTOR * this.Ultimate_V;
			Serv_M = SERVICIBILITY_FACTOR * this.Ultimate_M;
			Serv_N = Ultimate_N;

			// calculate permanent loads based on factor of the ultimate loads
			Perm_V = PERMANENT_FACTOR * this.Ultimate_V;
			Perm_M = PERMANENT_FACTOR * this.Ultimate_M;
			Perm_N = Ultimate_N;

			// set the load array based on the scewnario selected.
			// the loads are divided by 1.0 (based on const factor) that was what the previous calcio method performed
			double[] LoadA = new double[7];
			switch (scenario)
			{
				case Entities.ScenarioEnum.Ultimate:
					LoadA[0] = this.Ultimate_V / 1.0;
					LoadA[1] = this.Ultimate_M / 1.0;
					LoadA[2] = this.Ultimate_N / 1.0;
					// LoadCase scales the slope allowance in the node spacing, with Ultimate 6,
					// Serviceability 5 and Permanent 3.
					LoadCase = 6;
					break;
				case Entities.ScenarioEnum.Serviceability:
					LoadA[0] = Serv_V / 1.0;
					LoadA[1] = Serv_M / 1.0;
					LoadA[2] = Serv_N / 1.0;
					LoadCase = 5;
					break;
				case Entities.ScenarioEnum.Permanent:
				default:
					LoadA[0] = Perm_V / 1.0;
					LoadA[1] = Perm_M / 1.0;
					LoadA[2] = Perm_N / 1.0;
					LoadCase = 3;
					break;
			}

			// define the standard extra loads based LoadA3 = zero loads   NumCycles constant, WaterTableDepthDerived in m
			LoadA[3] = 0.0;
			LoadA[4] = 0.0;
			// Cycle counts above 1 switch the p-y and pressure formulas to cyclic loading, so the
			// 50 used here always selects the cyclic curves.
			LoadA[5] = ULTIMATE_NUM_CYCLES;
			LoadA[6] = myInput.WaterTableDepthDerived;

			// * ELEVATIONS 
			// E0 = Required depth of embedment
			// E1 = Diameter at point of zero rotation, which can be calculated w/ assumed p/y values. 
			// E2 = Ground Elevation 
			// E3 = Pole Butt Elevation
			double[,] ElevADiamA = new double[13, 2];
			ElevADiamA[0, 0] = 0.0;  // Elevation 1 = Zero
			ElevADiamA[0, 1] = DerivedPole.RequiredEmbedmentDepth; // Distance 1 is the embedment depth

			// initialisations for the elev calcs
			double TempN = 0.0;
			double DpTip = 0.0;
			// ButtDiameter is divided by ULTIMATE_AXIAL, a value also used as the axial load, and
			// the tip and ground-line widths below multiply by it again. Changing ULTIMATE_AXIAL
			// therefore changes these diameters and the axial load together.
			double ZempD1 = DerivedPole.RequestedPole.ButtDiameter / ULTIMATE_AXIAL;

			//	' Calculates pole diameter a depth 1 from tip
			switch (DerivedPole.RequestedPole.PoleType.PoleTypeEnum)
			{
				case Entities.PoleTypeEnum.IPETipTreated:
					DpTip = ZempD1 - (DerivedPole.RequiredEmbedmentDepth) * 0.8;
					break;
				case Entities.PoleTypeEnum.FPESiteTreated:
				case Entities.PoleTypeEnum.LPE:
				case Entities.PoleTypeEnum.StubPole:
					DpTip = (DerivedPole.RequestedPole.ButtDiameter - (DerivedPole.RequestedPole.ButtDiameter - DerivedPole.RequestedPole.TipDiameter) / DerivedPole.RequestedPole.Length * DerivedPole.RequiredEmbedmentDepth) / ULTIMATE_AXIAL;
					break;
			}

			//Calculates the diameter at the tip
			if (myInput.BackfillType.BackfillTypeEnum == Entities.BackfillTypeEnum.FlowableFill || myInput.BackfillType.BackfillTypeEnum == Entities.BackfillTypeEnum.GroutMix)
			{
				TempN = DpTip * ULTIMATE_AXIAL;
			}
			else if (myInput.BackfillType.BackfillTypeEnum == Entities.BackfillTypeEnum.NativeExcavation)
			{
				TempN = DerivedPole.MinimumBoreDiameter;
			}
			else
			{
				TempN = (DerivedPole.MinimumBoreDiameter + DpTip * ULTIMATE_AXIAL) / 2.0;
			}

			TempN = TempN / 1000.0; // Set back to m from mm

			//Next determines the diameter at the Ground line 
			if (myInput.BackfillType.BackfillTypeEnum == Entities.BackfillTypeEnum.FlowableFill || myInput.BackfillType.BackfillTypeEnum == Entities.BackfillTypeEnum.GroutMix)
			{
				ZempD1 = (DerivedPole.RequestedPole.ButtDiameter / ULTIMATE_AXIAL) * ULTIMATE_AXIAL;
			}
			else if (myInput.BackfillType.BackfillTypeEnum == Entities.BackfillTypeEnum.NativeExcavation)
			{
				ZempD1 = DerivedPole.MinimumBoreDiameter;
			}
			else
			{
				ZempD1 = (DerivedPole.MinimumBoreDiameter + (DerivedPole.RequestedPole.ButtDiameter / ULTIMATE_AXIAL) * ULTIMATE_AXIAL) / 2.0;
			}

			ZempD1 = ZempD1 / 1000; // Set back to m from mm

			ElevADiamA[1, 0] = TempN;
			ElevADiamA[1, 1] = ZempD1;
			ElevADiamA[2, 0] = DerivedPole.ElGroundline; //Elevation 3 = Ground line (at elevation of pole top - depth above ground)
			ElevADiamA[2, 1] = DerivedPole.ElButt; //Elevation 4 = Butt (at elevation of pole top)

			//Create an working multidimensional array containing the LatPile work
			double[,] LatPileArrayWork = new double[NumNodes, 3];

			//Establishes arrays for work values (depth, diameter and deflection at each node)
			double[,] PyVA = new double[NumNodes, 3];
			double[,] PYATabsA = new double[3, NumNodes];

			// set default values for first elevation entry (should not be empty)
			PYATabsA[0, 0] = 1.0;
			PYATabsA[1, 0] = LoadA[0];
			PYATabsA[2, 0] = LoadA[1];

			//Defines variables for first call to BESEF
			//Note: input X in m (Input X is used for output files that are not produced with the Windows Version.)
			LatPileArrayWork[0, 0] = 0.0;
			PyVA[0, 0] = 0.0;
			PyVA[0, 1] = ElevADiamA[1, 0];

			// set values for the Array Elevation
			int NA = 0;

			// Node spacing is the embedment depth, less a ground-slope allowance, split over 50
			// segments, so the 51 nodes run from the ground line to the pole tip. With 2.0 m depth
			// and zero slope, DX is 0.04 m. The tan term scales with LoadCase and DpTip, so a
			// steeper slope gives a shorter modelled length for the same depth.
			double DX = ((DerivedPole.RequiredEmbedmentDepth) - LoadCase * DpTip * 0.01 * Math.Tan(myInput.GroundSlope * Math.PI / 180.0)) / 50;
			IIP = 0;

			for (K = 0; K < NUM_SEGMENTS; K++)
			{
				LatPileArrayWork[K + 1, 0] = LatPileArrayWork[K, 0] + DX;
				if (LatPileArrayWork[K + 1, 0] > (ElevADiamA[0, NA] + 0.000001))
				{
					NA = NA + 1;
				}
				PyVA[K + 1, 0] = LatPileArrayWork[K + 1, 0];
				PyVA[K + 1, 1] = ElevADiamA[1, NA];
			}

			double SoilSl = 0.0;
			if (LoadA[4] <= 0.0 || LoadA[4] >= LatPileArrayWork[NumNodes - 1, 0])
			{
				// LoadA[3] and LoadA[4] are always zero, so this branch always runs. SoilSl is
				// minus the axial load over the full depth, so the axial force falls linearly from
				// 10 at the top to 0 at the tip.
				SoilSl = (LoadA[3] - LoadA[2]) / LatPileArrayWork[NumNodes - 1, 0];
			}
			else
			{
				SoilSl = -LoadA[2] / LoadA[4];
			}

			//Modifies Soil Ground Line elevations to match the Elevations setup for the pole structure.
			double[,] ElSA = new double[NumNodes, 4];

			double DistElemental = 0.0;
			int KEL = 0;
			for (K = 0; K < NumNodes; K++)
			{
				DistElemental = LatPileArrayWork[K, 0];
				if (DistElemental > (ElevADiamA[0, KEL + 1] + 0.000001))
				{
					KEL = KEL + 1;
				}
				// only interpolate soil layer elevation if the ground line elevation is non zero,
				// otherwise we are embedding pole underneath the natural ground line, i.e below ground level.
				if (ElevADiamA[2, KEL] > 0.0)
				{
					LatPileArrayWork[K, 1] = ElevADiamA[2, KEL] + DistElemental / ElevADiamA[0, KEL + 1] * (ElevADiamA[2, KEL + 1] - ElevADiamA[2, KEL]);
				}
			}

			// P-Y Stiffness Table soil profile properties
			double[,] MinSLayerPropTable = new double[24, 8];
			double[,] YsArray = PY_624(PyVA, LoadA, MinSLayerPropTable, NumNodes, COM624);

			// Stiffness column 2 is seeded from the p-y pass at zero deflection, so the first BoEF
			// solve uses the initial subgrade stiffness for every node.
			for (K = 0; K < NumNodes; K++)
			{
				LatPileArrayWork[K, 2] = YsArray[K, 0];
			}

			// caluculate the solution result for the pole and load cases
			IIP = 0;
			It = 1;
			do
			{
				IIP = IIP + 1;
				// It is 1 on the first pass and NumNodes after it. SmithMethods.BoEF reads it, so
				// the first solve and the later solves are set up differently.
				validCalc = SmithMethods.BoEF(LatPileArrayWork, PYATabsA, 0, 2, It, ref LaterPileResultArray);

				// if the pole shooped and caculation were invalid just skip out of here
				if (!validCalc)
				{
					break;
				}

				// now determine whether to break out of the calculation because limits have been met
				It = NumNodes;
				// assign some default variables
				double DifDisp = 0.0;
				double Disp = 0.0;
				// calculate the cumulative diff of the last calc to this calcs values
				for (K = 0; K < NumNodes; K++)
				{
					Disp = Disp + LaterPileResultArray[K, 1];
					// SmRatio is total node movement since the last pass divided by the summed
					// deflection. For example, a change of 0.0005 over a sum of 0.5 gives 0.001,
					// which just meets DEFAULT_YTOL.
					DifDisp = DifDisp + Math.Abs(PyVA[K, 2] - LaterPileResultArray[K, 1]);
					PyVA[K, 2] = LaterPileResultArray[K, 1];
				}

				// Summed deflection can be zero when the pole does not move. The ratio is then
				// forced to 0 so the division does not yield NaN or Infinity.
				if (Disp != 0.0)
				{
					SmRatio = DifDisp / Disp;
				}
				else
				{
					SmRatio = 0.0;
				}

				// work out the percentage difference between the current itteration and the previous (a 0.02 change means 2% difference between the two itterations)
				YsArray = PY_624(PyVA, LoadA, MinSLayerPropTable, NumNodes, COM624);
				double CumDiffSDisp = 0.0;
				double CumDiffYs = 0.0;

				int NumElevations = 0;
				for (kNode = 0; kNode < NumNodes; kNode++)
				{
					DistElemental = LatPileArrayWork[kNode, 0];
					if (DistElemental > ElevADiamA[0, NumElevations] + 0.000001) // added small amount for fp error
					{
						NumElevations = NumElevations + 1;
					}

					PYATabsA[0, kNode] = kNode + 1;

					Pf1 = LoadA[2] + SoilSl * DistElemental;

					if (Pf1 < LoadA[3])
					{
						Pf1 = LoadA[3];
					}

					if (kNode > 0)
					{
						// Column 2 of PYATabsA carries an axial-load term. This is the local axial
						// force Pf1 times the difference in deflection from the node above, so a
						// node whose deflection matches the node above adds nothing.
						PYATabsA[2, kNode] = Pf1 * (LaterPileResultArray[kNode - 1, 1] - LaterPileResultArray[kNode, 1]);
					}

					// reset the top node for a sand surface layer,
					// keep the soil stiffness where the deflection is within the soil elastic range,
					// otherwise update the stiffness from the latest p-y calculation
					if (kNode == 0 && SoilDataA[0].arg6_SoilType == Entities.SoilType2_Enum.Sand)
					{
						// When the top layer is sand, the surface node keeps zero stiffness on
						// every pass, matching the zero resistance that PY gives sand at zero
						// effective depth.
						LatPileArrayWork[0, 2] = 0;
					}
					else if (Math.Abs(LaterPileResultArray[kNode, 1]) <= ElSA[kNode, 0])
					{
						// ElSA is allocated and never filled, so both of its columns are zero.
						// This branch is taken only when a node's deflection is exactly zero, and
						// it then sets that node's stiffness to zero.
						LatPileArrayWork[kNode, 2] = ElSA[kNode, 1];
					}
					else
					{
						TempN = YsArray[kNode, 0];
						// work out the cumulative diff between this iteration and the last iteration
						CumDiffSDisp = CumDiffSDisp + Math.Abs(LatPileArrayWork[kNode, 2] - TempN);
						LatPileArrayWork[kNode, 2] = TempN;
						//Work out the toal to calculate the % diff between this interation and the previous
						CumDiffYs = CumDiffYs + TempN;
					}
				} // end of iteration i from 0 to NumNodes

				if (CumDiffYs > 0.0)
				{
					AveYRatio = CumDiffSDisp / CumDiffYs;
				}
				else
				{
					AveYRatio = 0.0;
				}

			} while ((AveYRatio > epsMx || SmRatio > epsAx) && IIP < iMax);

			// When BoEF fails, the result array comes back only partly filled. Callers must check
			// validCalc before trusting row 0, 1 or 2.
			if (validCalc)  //Only copy over results is the calcuation was succesful
			{
				for (kNode = 0; kNode < NumNodes; kNode++)
				{
					// Depths are negated here so that node depth reads negative below the
					// reference. Callers take Math.Abs of column 0 for that reason.
					LaterPileResultArray[kNode, 0] = -LatPileArrayWork[kNode, 0];
					LaterPileResultArray[kNode, 4] = LatPileArrayWork[kNode, 1];
					LaterPileResultArray[kNode, 5] = LatPileArrayWork[kNode, 2];
					LaterPileResultArray[kNode, 6] = YsArray[kNode, 1];
					LaterPileResultArray[kNode, 7] = YsArray[kNode, 2];
					LaterPileResultArray[kNode, 8] = YsArray[kNode, 3];
					LaterPileResultArray[kNode, 9] = YsArray[kNode, 4];
					LaterPileResultArray[kNode, 10] = YsArray[kNode, 5];

				}
			}

			return LaterPileResultArray;
		}

		#region LP Helper Functions

		/// <summary>
		/// Calculates complete p-y curves for each node or elevation.
		/// </summary>
		///<param name="YA"> depth, diameter and deflection at each node (m)</param>
		///<param name="LoadA">Loading variables</param>
		///<param name="PYTabsA">vector of Ps, Pms, E50, Es, and Ys</param>
		///<param name="NumNodes">number of points in the interpolation including the beginning and the end</param>
		///<param name="KOption"> 1 = proportional to effective depth; 2 = proportional to diameter</param>
		///<returns>PyTab: Vector of K values 2 (in Kn/m**3, Kn/m**2, or Kn/m, depending on soil type and kOption** ), 
		///  not multiplied by local diameter or effective depth, and two unused spaces (this parameter is a matrix when returned)
		///</returns>
		private double[,] PY_624(double[,] YA, double[] LoadA, double[,] PYTabsA, int NumNodes, int KOption = 1)
		{
			// increment layer count if whether we go to a new soil layer going down the depth of the pole
			int NumLayers = Math.Min(myInput.ListSoilLayers.Count, MAX_NUM_SOIL_LAYERS);
			int kEl = 1;

			// temporary storage variables
			double Zn = 0.0;
			double Yn = 0.0;
			double EffDepth = 0.0;
			double EffDepg = 0.0;
			double Buff = 0.0;
			double Pf = 0.0;
			double Pf1 = 0.0;
			double EpsDepth = 0.0;
			double KVal = 0.0;
			double Y = 0.0;
			double[] res = null;
			// HPole is the upper bracket for the effective-depth root search, set at ten times the
			// deepest layer base. This assumes at least one soil layer, because with none the
			// index is -1 and throws.
			double HPole = SoilDataA[NumLayers - 1].arg1_BaseDepth * 10.0;  // for GL calculation

			// sets the soil layer effective depth arrays
			double[,] EffDepthA = new double[NumLayers, 4];
			//Soil Array: 1-Z, 2-g, 3-Coh, 4-Phi, 5-r, 6-Type, 7-Layer 1 , 8-2 , 9- Boring depth
			double[,] PyVA = new double[NumNodes, 6];
			double[] SoilA = new double[17];

			// declaring spt for a soil Layer
			Entities.SoilType2_Enum SoilSTypeEnum = Entities.SoilType2_Enum.Reset;
			SoilA[7] = LoadA[5]; // cycles
			SoilA[8] = LoadA[6]; // water depth

			//Computes effective depth thru 1st layer
			EffDepthA[0, 0] = 0.0;
			EffDepthA[0, 1] = 0.0;

			if (NumLayers > 1)
			{
				//'Vertical Stress @ One-half of Depth 1 from Previous Depth
				EffDepthA[1, 1] = (EffDepthA[0, 1] + SoilDataA[0].arg1_BaseDepth) * SoilDataA[0].arg4_Density / SoilDataA[1].arg4_Density;
				// Each layer's equivalent depth converts the overburden above it into the next
				// layer's unit weight, so stress carries on across the boundary. Two metres of
				// soil at 18 over a layer at 9 gives 4 m.
				for (int i = 2; i < NumLayers; i++)
				{
					EffDepthA[i, 1] = (EffDepthA[i - 1, 1] + (SoilDataA[i - 1].arg1_BaseDepth - SoilDataA[i - 2].arg1_BaseDepth)) * SoilDataA[i - 1].arg4_Density / SoilDataA[i].arg4_Density;
				}
			}


			// Discrete Vertical Stress @Last Z Plus 1/2 Layer Depth @Next layer
			// evaluate the values of different soil layers
			for (int i = 1; i < NumLayers; i++)
			{
				Zn = SoilDataA[i - 1].arg1_BaseDepth;
				kEl = 0;
				// The pole width used at a layer boundary is found by searching for the first node
				// at or below the layer base. If the layer base is deeper than the pole tip, the
				// tip node is used.
				while (YA[kEl, 0] < Zn && kEl < NumNodes - 1)
				{
					//Loop for finding of the node at the layer base.
					kEl = kEl + 1;
				}
				Yn = YA[kEl, 1];

				//' (caclPArray) Set up SoilA
				SoilA[0] = Yn;
				SoilA[1] = SoilDataA[i - 1].arg2_Cohesion;
				SoilA[2] = SoilDataA[i - 1].arg3_FrictionAngle;
				SoilA[3] = SoilDataA[i - 1].arg4_Density;
				SoilA[4] = SoilDataA[i - 1].arg5_Eps50;
				SoilSTypeEnum = SoilDataA[i - 1].arg6_SoilType;
				SoilA[6] = SoilDataA[i - 1].arg7_InitialStiffness;
				SoilA[9] = Zn;


				//'Ensures that Effective Depth does not exceed depth at Soil Surface.
				//' and Calculates effective depth for state wedge equations.
				if (i == 1)
				{
					EffDepth = EffDepthA[i - 1, 0] + SoilDataA[i - 1].arg1_BaseDepth;
				}
				else
				{
					//' Vertical Stress **Switched 2nd Condition to Generate the Same Results as i = 1'.
					EffDepth = EffDepthA[i - 1, 0] + (SoilDataA[i - 1].arg1_BaseDepth - SoilDataA[i - 2].arg1_BaseDepth);
				}

				Pf1 = PfEffDepth(SoilA, EffDepth, SoilSTypeEnum);
				EffDepthA[i, 2] = Pf1;


				SoilA[1] = SoilDataA[i].arg2_Cohesion;
				SoilA[2] = SoilDataA[i].arg3_FrictionAngle;
				SoilA[3] = SoilDataA[i].arg4_Density;
				SoilA[4] = SoilDataA[i].arg5_Eps50;
				SoilSTypeEnum = SoilDataA[i].arg6_SoilType;
				SoilA[6] = SoilDataA[i].arg7_InitialStiffness;

				Pf = PfLimit(SoilA, Zn, SoilSTypeEnum);

				// A weaker resistance just above the boundary than the limit just below means a
				// depth is solved for in the lower layer that gives the same resistance. If the
				// root is not bracketed, the unit-weight equivalent depth is used instead.
				if (Pf1 < Pf)
				{ //'(brentQuad)
					SoilA[10] = Pf1;
					res = QuadBrent(0, HPole, SoilA, SoilSTypeEnum);
					if (res != null)
					{
						Buff = res[0] - Zn;
					}
					else
					{
						Buff = EffDepthA[i, 1] - Zn;
					}
				}
				else
				{
					Buff = EffDepthA[i, 1] - Zn;
				}

				EffDepthA[i, 0] = Zn + Buff;
				EffDepthA[i, 3] = Pf;
			}

			kEl = 0;
			//' for each Node
			int totalNodes = 0;
			for (totalNodes = 0; totalNodes < NumNodes; totalNodes++)
			{
				Yn = YA[totalNodes, 1];
				SoilA[0] = Yn;
				Zn = YA[totalNodes, 0];
				// The layer index only moves forward, so this relies on nodes arriving from
				// shallow to deep and on layer bases rising with depth.
				while (SoilDataA[kEl].arg1_BaseDepth <= Zn && kEl < NumLayers - 1)
				{
					kEl = kEl + 1;
				}
				PyVA[totalNodes, 1] = kEl + 1;

				if (kEl == 0)
				{
					if (SoilDataA[0].arg4_Density == 0.0 || SoilDataA[0].arg6_SoilType == Entities.SoilType2_Enum.Reset)
					{
						// assume pole above ground cannot have soil forces or resistance
						PyVA[totalNodes, 2] = 0.0;
						PyVA[totalNodes, 3] = 0.0;
					}
					else
					{
						// the effective depth in the first layer is the node depth
						PyVA[totalNodes, 2] = Zn;
						PyVA[totalNodes, 3] = Zn;

						// use for calc..
						EffDepth = PyVA[totalNodes, 2];
						EffDepg = PyVA[totalNodes, 3];
					}
				}
				else
				{
					// else we need to work out the interpolated difference the depth of the pole in the soil and the layer we are currently iterating
					// on, this then gives us the correct interpolated node the depth (real time) we are at when calculating via lat pile & soil py stiffness
					// calculations
					EffDepth = EffDepthA[kEl, 0] + Zn - SoilDataA[kEl - 1].arg1_BaseDepth;
					EffDepg = EffDepthA[kEl, 1] + Zn - SoilDataA[kEl - 1].arg1_BaseDepth;
					PyVA[totalNodes, 2] = EffDepth;
					PyVA[totalNodes, 3] = EffDepg;
				}

				//' Calculate soil P-Y properties for each node starting from the initial counter.
				// this is also the start of the calculation of the actual py stiffness of the soil type this depth.

				SoilA[0] = Yn;
				SoilA[1] = SoilDataA[kEl].arg2_Cohesion;
				SoilA[2] = SoilDataA[kEl].arg3_FrictionAngle;
				SoilA[3] = SoilDataA[kEl].arg4_Density;
				SoilA[4] = SoilDataA[kEl].arg5_Eps50;
				SoilSTypeEnum = SoilDataA[kEl].arg6_SoilType;
				SoilA[6] = SoilDataA[kEl].arg7_InitialStiffness;
				SoilA[9] = Zn;
				KVal = SoilDataA[kEl].arg7_InitialStiffness;

				// subgrade stiffness proportional to the diameter or to the effective depth
				if (KOption == kDiam)
				{
					EpsDepth = KVal * Yn;
				}
				else
				{
					EpsDepth = KVal * EffDepg;
				}

				// deflection of the pole at this node
				Y = Math.Abs(YA[totalNodes, 2]);

				// The secant p-y stiffness has no value at zero deflection, so the initial
				// subgrade value is used for nearly still nodes.
				if (Y < 0.000001)
				{
					// undefined at y = 0, so use the initial subgrade stiffness
					PyVA[totalNodes, 0] = EpsDepth;
				}
				else
				{
					Pf1 = PfEffDepth(SoilA, EffDepth, SoilSTypeEnum);
					PyVA[totalNodes, 4] = Pf1;
					if (Pf1 == 0.0)
					{
						PyVA[totalNodes, 0] = 0.0;
					}
					else
					{
						PyVA[totalNodes, 0] = PY(SoilA, SoilSTypeEnum, EffDepth, EffDepg, Y, Pf1, KOption, PYTabsA);
					}
				}

				// multiple the deflection of the pole * the soil stiffness to get the soil reaction
				PyVA[totalNodes, 5] = PyVA[totalNodes, 0] * YA[totalNodes, 2];
			}

			return PyVA;
		}

		/// <summary>
		/// Calculates the p-y secant stiffness for a given 'y' at a specified depth.  All values of 'p' and 'y' are in kilonewton
		/// and meters.
		/// </summary>
		///<param name="SoilData">SoilData is the Module Parentheses
		///<br>1. Pole Diameter at the given depth</br>
		///<br>2. Cohesion</br>
		///<br>3. Angle of internal friction (degrees)</br>
		///<br>4. Effective Unit Weight</br>
		///<br>5. Strain @ 50% Max. Principal Stress Difference</br>
		///<br>6. Not used in this method</br>
		///<br>7. Initial Subgrade Modulus (k)</br>
		///<br>8. Number of Load Cycles</br>
		///<br>9. Distance to GWT from Top of Layer</br>
		///<br>10. Depth of the node</br>
		///</param>
		///<param name="soilAJ_SoilTypeEnum">Type of Soil</param>
		///<param name="EffDepth">Effective Depth</param>
		///<param name="EffDepthg">Effective Depth based on the layer densities</param>
		///<param name="Y">Deflection (Y)</param>
		///<param name="Pf">Resistance (Pa)</param>
		///<param name="kOption">kOption used to multiply the soil subgrade factor k by 1 or subgrade times Y by 2.</param>
		///<param name="PYTabsA"></param>
		/// <returns>double - the resulting soil profile radial stiffness force needed to overcome the current node</returns>
		private double PY(double[] SoilData, Entities.SoilType2_Enum soilAJ_SoilTypeEnum, double EffDepth, double EffDepthg, double Y, double Pf, int kOption, double[,] PYTabsA)
		{
			// set the soil descriptor module elements
			double PY = 0.0;
			double P = 0.0;
			double P1 = 0.0;
			double Pa = 0.0;
			double R1 = 0.0;
			double RockMod = 0.0;
			double Term1 = 0.0;
			double FFact = 0.0;
			double TestDepth = 0.0;
			double rlTemp = 0.0;
			double RLimit = 0.0;
			double tFact = 0.0;
			double yFact = 0.0;
			double HaskellMax = 0.0;
			double hFact = 0.0;
			double dFact = 0.0;
			double Mult = 0.0;
			double eFact = 0.0;
			double fFact = 0.0;
			double PmFact = 0.0;
			double xFact = 0.0;
			double uFact = 0.0;
			double[] AB;
			string strTypeQ = "S";


			double poleDiameter = SoilData[0];				// pole diameter at depth in m
			Y = Math.Abs(Y);												// pole deflection in m
			double cohesion = SoilData[1];
			double soilDensity = SoilData[3];				// in kN/m3
			RLimit = SoilData[4];										// Strain @ 50% Max. Principal Stress Difference
			rlTemp = SoilData[6];											// kN/m3
			Pa = SoilData[7];												// number of load cycles
			// More than one load cycle selects the cyclic curves. The caller always passes 50, so
			// the static branches are reached only if that constant changes.
			if (Pa > 1.0)
			{
				strTypeQ = "C";
				//Cyclic loading
			}
			else
			{
				strTypeQ = "S";
				//Static loading
			}

			RockMod = SoilData[8]; //' Distance to GWT from Top of Layer
			// one of the two P-y stiffnes values Y(depth) * subgrade stiffnes k
			if (kOption == COM624)
			{
				TestDepth = rlTemp * EffDepthg;
			}
			else
			{
				TestDepth = rlTemp * poleDiameter;
			}

			// need to handle zero case of the node depth
			P = SoilData[9];
			if (P == 0.0)
			{
				P = EffDepth;
			}

			//Evaluates P-Y Based upon Type of Soil
			if (Y < 0.0001)
			{
				PY = TestDepth;
			}
			else
			{
				// determine soil type
				switch (soilAJ_SoilTypeEnum)
				{
					case Entities.SoilType2_Enum.Clay:
						P1 = 2.5 * RLimit * poleDiameter;
						if (strTypeQ == "C")
						{
							// R1 is set only under cyclic loading, and it is read only when
							// strTypeQ is "C". Under static loading it stays 0 and goes unused.
							R1 = 6.0 / (soilDensity / cohesion + 0.5 / poleDiameter);
						}
						// For clay, p rises with the cube root of y/(2.5·eps50·D), so at y equal
						// to P1, p is half of Pf. Static clay is capped at Pf.
						tFact = Pf / 2.0 * Math.Pow(Y / P1, (1.0 / 3.0));
						if (strTypeQ == "C" && EffDepth < R1)
						{
							if (Y > 3.0 * P1)
							{
								tFact = Pf * 0.72 * EffDepth / R1;
								if (Y < (15.0 * P1))
								{
									tFact = Pf * 0.72 * (1.0 - (1.0 - EffDepth / R1) * (Y - P1 * 3.0) / (12.0 * P1));
								}
							}
						}
						else
						{
							if (tFact > Pf)
							{
								tFact = Pf;
							}
						}
						break;
					case Entities.SoilType2_Enum.WeakRock:
						if (P > RockMod)
						//start weakrock P > RockMod
						//' Top of Softrock Above Ground
						{
							yFact = EffDepth / poleDiameter;
							P1 = RLimit * poleDiameter;
							if (strTypeQ == "S")
							{
								HaskellMax = SERVICIBILITY_FACTOR;
								if (yFact < 4.0)
								{
									HaskellMax = HaskellMax - 0.4 * Math.Pow((4.0 - yFact) / 4.0, 2.0);
								}
								if (Y < HaskellMax * P1)
								{
									tFact = Pf / 2.0 * Math.Pow(Y / P1, 0.5);
								}
								else
								{
									if (Y < 6.0 * HaskellMax * P1)
									{
										tFact = Pf / 2.0 * Math.Pow(Y / P1, 0.5) - 0.055 * Pf * Math.Pow(((Y - HaskellMax * P1) / (HaskellMax * P1)), 1.25);
									}
									else
									{
										tFact = Pf / 2.0 * Math.Pow(6.0 * HaskellMax, 0.5) - 0.055 * Pf * Math.Pow(5.0, (1.25));
										if (Y < 18.0 * HaskellMax * P1)
										{
											tFact = tFact - 0.0625 / P1 * Pf * (Y - 6.0 * P1 * HaskellMax);
										}
										else
										{
											tFact = tFact - 0.0625 / P1 * Pf * (12.0 * P1 * HaskellMax);
										}
									}
								}
							}
							else
							{
								HaskellMax = PERMANENT_FACTOR;
								if (yFact < 2.0)
								{
									HaskellMax = HaskellMax - POLE_INCREMENT_SIZE_LARGE * Math.Pow(((2.0 - yFact) / 2.0), 2.0);
								}
								Term1 = 4.1 * HaskellMax * P1;
								if (Y < SERVICIBILITY_FACTOR * Term1)
								{
									tFact = HaskellMax * Pf * (1.0 - Math.Pow(Math.Abs((Y - 0.45 * Term1) / (0.45 * Term1)), 2.5));
								}
								else
								{
									tFact = HaskellMax * Pf * 0.93584997;
									if (Y < 1.8 * Term1)
									{
										tFact = tFact - 0.085 * Pf * (Y - SERVICIBILITY_FACTOR * Term1) / P1;
									}
									else
									{
										tFact = tFact - 1.2 * Term1 * 0.085 * Pf / P1;
									}
								}
							}
						} //'end weakrock P > RockMod
						else
						{
							// Else is < RockMod
							//' Bottom of Softrock
							P1 = RLimit * poleDiameter * 2.5;
							if (Y < 16.0 * P1)
							{
								tFact = Pf / 2.0 * Math.Pow(Y / P1, 0.25);
							}
							else
							{
								tFact = Pf;
							}

							if (strTypeQ == "C")
							{
								hFact = 9.6 * Math.Pow((tFact / Pf), 4.0);
								tFact = tFact * Y / (Y + P1 * hFact * Math.Log(Pa) / Math.Log(ULTIMATE_AXIAL));
							}
						} // 'end weakrock P < Rock Mod the Else
						break; // end weakrock
					case Entities.SoilType2_Enum.Sand:
						if (EffDepth <= 0.0)
						{
							// surface layer
							tFact = 0.0;
						}
						else
						{
							//'Evaluate Sand Constants A & B
							AB = SandAB(P / poleDiameter);
							if (strTypeQ == "S")
							{
								FFact = AB[0];
								dFact = AB[2];
							}
							else
							{
								FFact = AB[1];
								dFact = AB[3];
							}

							Mult = 3.0 * poleDiameter / 80.0;
							eFact = Pf;
							fFact = poleDiameter / 60.0;
							PmFact = dFact * eFact / FFact;
							xFact = (Pf - PmFact) / (Mult - fFact);
							uFact = PmFact / (xFact * fFact);
							tFact = PmFact / Math.Pow(fFact, (1.0 / uFact)) * Math.Pow(Y, (1.0 / uFact));
							if (tFact > PmFact)
							{
								tFact = PmFact + (Y - fFact) * xFact;
							}
							if (tFact > eFact)
							{
								tFact = eFact; // limit p
							}
						}
						break;
					case Entities.SoilType2_Enum.Reset:
						//'Must Have Special Conditions for Zero Layer
						break;
				} // end SELECT ON SOIL TYPE

				// secant stiffness of the p-y curve
				PY = tFact / Y;

				// if rock and depth is greater than zero, or sand
				if ((soilAJ_SoilTypeEnum == Entities.SoilType2_Enum.WeakRock && TestDepth > 0.0) || (soilAJ_SoilTypeEnum == Entities.SoilType2_Enum.Sand))
				{
					// the secant stiffness cannot exceed the initial subgrade stiffness
					if (PY > TestDepth)
					{
						PY = TestDepth;
					}
				}
			}

			return PY;
		}

		/// <summary>
		/// This code is responsible for qualifying the Quadratic Brent convergence for the soil stiffness calculations.
		/// </summary>
		/// <param name="Ak">Controls convergence - a to k </param>
		/// <param name="bk">Controls convergence - b to k </param>
		/// <param name="Coefficients">Soil data array, element 10 holds the available pressure to converge on</param>
		/// <param name="soilAJ_SoilTypeEnum">Type of soil that the individual depth qualifies for</param>
		/// <returns></returns>
		private double[] QuadBrent(double Ak, double bk, double[] Coefficients, Entities.SoilType2_Enum soilAJ_SoilTypeEnum)
		{
			double eps = 1.0e-14;											//' eps is the accuracy required in evaluating the root, which is taken to be 10^(-14)m
			int Ntry = 200;
			double TOLL = 1.0e-10;
			double cc = 0.0;
			double Temp = 0.0;
			double b = 0.0;
			double Var24 = 0.0;
			double Var25 = 0.0;
			double Fs = 0.0;
			double[] Quad1A = new double[3];
			bool Mflag = false;
			int it = 0;
			double Fa = PfEffDepthBrent(Coefficients, Ak, soilAJ_SoilTypeEnum);
			double Fb = PfEffDepthBrent(Coefficients, bk, soilAJ_SoilTypeEnum);

			// Brent's method needs opposite signs at the bracket ends. When both ends have the
			// same sign, null is returned and the caller falls back to the unit-weight depth.
			if ((Fa < 0.0 && Fb < 0.0) || (Fa > 0.0 && Fb > 0.0))
			{
				// root not bracketed
				return null;
			}
			if (Math.Abs(Fa) < Math.Abs(Fb))
			{
				//'If |f(a)| < |f(b)| Then
				// swap zero elements between a an b - SUBROUTINE SWAP(A,B)
				Temp = Ak;
				Ak = bk;
				bk = Temp;
				// the difference between the development values a & b to the pf
				Temp = Fa;
				Fa = Fb;
				Fb = Temp;
			}
			cc = Ak;
			Var25 = Fa;
			Mflag = true;

			for (it = 0; it < Ntry; it++)
			{
				if (Math.Abs(Fb) < eps)
				{ //'If |f(b)| <  eps Exit
					break;
				}

				if (Fa != Var25 && Fb != Var25)
				{ // 'quadratic convergence algorithm
					b = SolveInvQuad(Ak, Fa, bk, Fb, cc, Var25);
				}
				else
				{
					b = bk - Fb * (bk - Ak) / (Fb - Fa);
				}

				// 'Bisection Step
				if ((b - (3.0 * Ak + bk) / 4.0) * (b - bk) > 0.0)
				{
					b = (Ak + bk) / 2.0;
					Mflag = true;
				}
				else
				{
					if (Mflag)
					{
						if (Math.Abs(b - bk) >= (Math.Abs(bk - cc) / 2.0) || Math.Abs(bk - cc) < Math.Abs(TOLL))
						{
							b = (Ak + bk) / 2.0;
							Mflag = true;
						}
						else
						{
							Mflag = false;
						}
					}
					else
					{
						if (Math.Abs(b - bk) >= (Math.Abs(cc - Var24) / 2.0) || Math.Abs(cc - Var24) < Math.Abs(TOLL))
						{
							b = (Ak + bk) / 2.0;
							Mflag = true;
						}
						else
						{
							Mflag = false;
						}
					}
				} // end else

				Fs = PfEffDepthBrent(Coefficients, b, soilAJ_SoilTypeEnum);
				Var24 = cc;
				cc = bk;
				Var25 = Fb;
				// The bracket always keeps the sign change, with the end nearer the root held in
				// bk.
				if (Fa * Fs < 0.0)
				{
					bk = b;
					Fb = Fs;
				}
				else
				{
					Ak = b;
					Fa = Fs;
				} // end if fa*fb
				if (Math.Abs(Fa) < Math.Abs(Fb))
				{
					//Swap both our parameters...because we have a new Value for both..we didn't get to solution
					Temp = Ak;
					Ak = bk;
					bk = Temp;
					Temp = Fa;
					Fa = Fb;
					Fb = Temp;
				}
			}// end for ntry

			if (Math.Abs(Fb) < Math.Abs(Fs))
			{
				Quad1A[0] = bk;
				Quad1A[2] = Fb;
			}
			else
			{
				Quad1A[0] = b;
				Quad1A[2] = Fs;
			}
			// The iteration count is stored as one less than the loop counter. A convergence on
			// the first pass therefore records -1.
			Quad1A[1] = it - 1;

			return Quad1A;
		}

		/// <summary>
		/// Inverse quadratic interpolation through the points (x1, y1), (x2, y2) and (X3, Y3), used as the converging step
		/// of the search for the brent quad brent algorithm.
		/// </summary>
		///<param name="x1">first point</param>
		///<param name="y1">function value at the first point</param>
		///<param name="x2">second point</param>
		///<param name="y2">function value at the second point</param>
		///<param name="X3">third point</param>
		///<param name="Y3">function value at the third point</param>
		/// <returns>converging soil available pressure point</returns>
		private double SolveInvQuad(double x1, double y1, double x2, double y2, double X3, double Y3)
		{
			// This is the Lagrange form of x at y = 0 through three points. It divides by zero
			// when two function values match, which the caller guards against.
			double result = ((-y2 * -Y3 * x1) / ((y1 - y2) * (y1 - Y3)) + (-y1 * -Y3 * x2) / ((y2 - y1) * (y2 - Y3)) + (-y1 * -y2 * X3) / ((Y3 - y1) * (Y3 - y2)));

			return result;
		}

		/// <summary>
		/// Calculates Pf - SoilCellDepth
		/// </summary>
		/// <param name="SoilData"></param>
		/// <param name="EffDepth"></param>
		/// <param name="soilAJ_SoilTypeEnum"></param>
		/// <returns></returns>
		private double PfEffDepthBrent(double[] SoilData, double EffDepth, Entities.SoilType2_Enum soilAJ_SoilTypeEnum)
		{
			// Subtracting the target resistance in element 10 turns matching a resistance into
			// finding a root.
			return PfEffDepth(SoilData, EffDepth, soilAJ_SoilTypeEnum) - SoilData[10];
		}

		/// <summary>
		/// Calculates available Pressure
		/// </summary>
		/// <param name="SoilData"></param>
		/// <param name="EffDepth"></param>
		/// <param name="soilAJ_SoilTypeEnum"></param>
		/// <returns></returns>
		private double PfLimit(double[] SoilData, double EffDepth, Entities.SoilType2_Enum soilAJ_SoilTypeEnum)
		{
			double Pf = 0.0;
			double fFact = 0.0;
			double Hult = 0.0;
			double Temp = 0.0;
			double yFact = 0.0;
			double yVar2 = 0.0;
			double HaskellMax = 0.0;
			double sVar1 = 0.0;
			double[] AB;
			string strTypeQ = "S";

			double rDensity = SoilData[0];
			double rCoh = SoilData[1];
			double rPhi = SoilData[2];
			double rR = SoilData[3];
			Entities.SoilType2_Enum rSpt = soilAJ_SoilTypeEnum;
			double rkVal = SoilData[7];

			if (rkVal > 1.0)
			{
				strTypeQ = "C";
				//'Cyclic loading
			}
			else
			{
				strTypeQ = "S";
				//'Static loading
			}
			double emin = SoilData[8];

			double haskell1 = 0.0;

			switch (rSpt)
			{
				case Entities.SoilType2_Enum.Clay:
					// Clay limit resistance is 9·c·D. With c = 50 kPa and D = 0.3 m this gives 135
					// kN/m.
					Pf = 9.0 * rCoh * rDensity;
					break;
				case Entities.SoilType2_Enum.WeakRock:
					// haskell1 is always 0 here, so for non-negative groundwater depths the
					// weak-rock branch always uses the clay-type 9·c·D limit.
					if (haskell1 > emin)
					{
						Hult = 11.0 * rCoh * rDensity;
						yFact = haskell1 / rDensity;
						if (strTypeQ == "S")
						{
							HaskellMax = SERVICIBILITY_FACTOR;
							if (yFact < 0.4)
							{
								HaskellMax = HaskellMax - 0.4 * Math.Pow((4.0 - yFact) / 4.0, 2);
							}
							Pf = Hult / 2.0 * Math.Pow(6.0 * HaskellMax, 0.5) - 0.055 * Hult * Math.Pow(5.0, 1.25);
						}
						else
						{
							Pf = 9.0 * rCoh * rDensity;
						}
					}
					else
					{
						Pf = 9.0 * rCoh * rDensity;
					}
					break;
				case Entities.SoilType2_Enum.Sand:
					if (EffDepth > 0.0)
					{
						sVar1 = rPhi * Math.PI / 180.0;
						yVar2 = sVar1 / 2.0;
						Temp = 0.7853981633974483 + yVar2;
						HaskellMax = SERVICIBILITY_FACTOR;
						Hult = Math.Pow(Math.Tan(0.7853981633974483 - yVar2), 2) * rDensity * rR * EffDepth * (Math.Pow(Math.Tan(Temp), 8.0) - 1.0) + HaskellMax * rDensity * rR * EffDepth * Math.Tan(sVar1) * Math.Pow(Math.Tan(Temp), 4.0);
						AB = SandAB(EffDepth / rDensity);
						if (strTypeQ == "S")
						{
							fFact = AB[0];
						}
						else
						{
							fFact = AB[1];
						}
						Pf = fFact * Hult;
					}
					break;
				case Entities.SoilType2_Enum.Reset:
					break;
			}//end select on soil type

			return Pf;
		}

		/// <summary>
		/// Calculates the available pressure at the effective depth
		/// </summary>
		/// <param name="SoilData"></param>
		/// <param name="EffDepth"></param>
		/// <param name="soilAJ_SoilTypeEnum"></param>
		/// <returns></returns>
		private double PfEffDepth(double[] SoilData, double EffDepth, Entities.SoilType2_Enum soilAJ_SoilTypeEnum)
		{
			double Pf = 0.0;
			double fFact = 0.0;
			double Temp = 0.0;
			double yFact = 0.0;
			double dFact = 0.0;
			double yVar2 = 0.0;
			double ed = 0.0;
			double sVar1 = 0.0;
			double HaskellMax = 0.0;
			double[] AB;
			string strTypeQ = "S";

			double rDensity = SoilData[0];
			double rCoh = SoilData[1];
			double rPhi = SoilData[2];
			double rR = SoilData[3];
			Entities.SoilType2_Enum rSpt = soilAJ_SoilTypeEnum;
			double rkVal = SoilData[7];
			if (rkVal > 1.0)
			{
				strTypeQ = "C";
				//'Cyclic loading
			}
			else
			{
				strTypeQ = "S";
				//'Static loading
			}

			double emin = SoilData[8];
			double haskell1 = SoilData[9];
			// A node depth of zero falls back to the effective depth, so surface nodes can still
			// pick the upper or lower weak-rock branch.
			if (haskell1 == 0.0)
			{
				haskell1 = EffDepth;
			}

			switch (rSpt)
			{
				case Entities.SoilType2_Enum.Clay:
					// Shallow clay resistance grows with depth and is capped at 9·c·D. With c =
					// 50, D = 0.3, γ = 18 and z = 1, the formula gives 76.5 kN/m, which is below
					// the 135 cap.
					Pf = rCoh * rDensity * (3.0 + rR * EffDepth / rCoh + 0.5 / rDensity * EffDepth);
					ed = 9.0 * rCoh * rDensity;
					if (Pf > ed)
					{
						Pf = ed;
					}
					break;
				case Entities.SoilType2_Enum.WeakRock:
					if (haskell1 > emin)
					{
						Pf = 2.0 * rCoh * rDensity + rR * EffDepth * rDensity + 2.83 * rCoh * EffDepth;
						ed = 11.0 * rCoh * rDensity;
						if (Pf > ed)
						{
							Pf = ed;
						}
						yFact = haskell1 / rDensity;
						if (strTypeQ == "S")
						{
							HaskellMax = SERVICIBILITY_FACTOR;
							if (yFact < 4.0)
							{
								HaskellMax = HaskellMax - 0.4 * Math.Pow((4.0 - yFact) / 4.0, 2);
							}
							Pf = Pf / 2.0 * Math.Pow(6.0 * HaskellMax, 0.5) - 0.055 * Pf * Math.Pow(5.0, (1.25));
						}
						else
						{
							Pf = rCoh * rDensity * (3.0 + rR * EffDepth / rCoh + 0.5 / rDensity * EffDepth);
							ed = 9.0 * rCoh * rDensity;
							if (Pf > ed)
							{
								Pf = ed;
							}

						}
					}
					else
					{
						Pf = rCoh * rDensity * (3.0 + rR * EffDepth / rCoh + 0.5 / rDensity * EffDepth);
						ed = 9.0 * rCoh * rDensity;
						if (Pf > ed)
						{
							Pf = ed;
						}
					}
					break;
				case Entities.SoilType2_Enum.Sand:
					if (EffDepth > 0.0)
					{
						sVar1 = rPhi * Math.PI / 180.0;
						yVar2 = sVar1 / 2.0;
						Temp = 0.7853981633974483 + yVar2;
						HaskellMax = SERVICIBILITY_FACTOR;
						dFact = Math.Pow(Math.Tan(0.7853981633974483 - yVar2), 2);
						Pf = rR * EffDepth * (HaskellMax * EffDepth * Math.Tan(sVar1) * Math.Sin(Temp) / (Math.Tan(Temp - sVar1) * Math.Cos(yVar2)) + Math.Tan(Temp) / Math.Tan(Temp - sVar1) * (rDensity + EffDepth * Math.Tan(Temp) * Math.Tan(yVar2)) + HaskellMax * EffDepth * Math.Tan(Temp) * (Math.Tan(sVar1) * Math.Sin(Temp) - Math.Tan(yVar2)) - dFact * rDensity);
						ed = dFact * rDensity * rR * EffDepth * (Math.Pow(Math.Tan(Temp), 8.0) - 1.0) + HaskellMax * rDensity * rR * EffDepth * Math.Tan(sVar1) * Math.Pow(Math.Tan(Temp), 4.0);
						// Sand takes the smaller of the wedge and flow resistances, and then
						// scales it by the A factor for the depth-to-width ratio.
						if (ed < Pf)
						{
							Pf = ed;
						}
						AB = SandAB(EffDepth / rDensity);
						if (strTypeQ == "S")
						{
							fFact = AB[0];
						}
						else
						{
							fFact = AB[1];
						}
						Pf = fFact * Pf;
					}
					break;
				case Entities.SoilType2_Enum.Reset:
					// zero soil type
					break;
			}// end select on soil type

			return Pf;
		}

		/// <summary>
		/// Calculates the A and B constants for the sand p-y curves, interpolated by cubic spline over the depth ratio.
		/// Beyond a depth ratio of 5 the constants at 5 are used.
		/// </summary>
		/// <param name="DepthRatio"></param>
		/// <returns></returns>
		private double[] SandAB(double DepthRatio)
		{
			double[] result = new double[4];
			double[] CSplArray = new double[2];
			double[] DepthArray = new double[NUM_RESULT_FIELDS];
			double[] CAArray = new double[NUM_RESULT_FIELDS];
			double Margin24;
			double[,] GreenArray = new double[NUM_RESULT_FIELDS, 5];

			// assign some standard spline values to send into Csplinea
			CSplArray[0] = DepthRatio;

			GreenArray[0, 0] = 0.0;
			GreenArray[1, 0] = 0.5;
			GreenArray[2, 0] = 1.0;
			GreenArray[3, 0] = 1.5;
			GreenArray[4, 0] = 2.0;
			GreenArray[5, 0] = 2.5;
			GreenArray[6, 0] = 3.0;
			GreenArray[7, 0] = 3.5;
			GreenArray[8, 0] = 4.0;
			GreenArray[9, 0] = 4.5;
			GreenArray[10, 0] = 5.0;

			// base values
			GreenArray[0, 1] = 2.909;
			GreenArray[1, 1] = 2.509;
			GreenArray[2, 1] = 2.145;
			GreenArray[3, 1] = 1.764;
			GreenArray[4, 1] = 1.509;
			GreenArray[5, 1] = 1.273;
			GreenArray[6, 1] = 1.073;
			GreenArray[7, 1] = 0.982;
			GreenArray[8, 1] = 0.88;
			GreenArray[9, 1] = 0.88;
			GreenArray[10, 1] = 0.88;
			GreenArray[0, 2] = 0.709;
			GreenArray[1, 2] = 0.945;
			GreenArray[2, 2] = 1.091;
			GreenArray[3, 2] = 1.127;
			GreenArray[4, 2] = 1.055;
			GreenArray[5, 2] = 1.0;
			GreenArray[6, 2] = 0.964;
			GreenArray[7, 2] = 0.945;
			GreenArray[8, 2] = 0.9;
			GreenArray[9, 2] = 0.88;
			GreenArray[10, 2] = 0.88;
			GreenArray[0, 3] = 2.203;
			GreenArray[1, 3] = 1.831;
			GreenArray[2, 3] = 1.576;
			GreenArray[3, 3] = 1.237;
			GreenArray[4, 3] = 1.051;
			GreenArray[5, 3] = 0.881;
			GreenArray[6, 3] = 0.712;
			GreenArray[7, 3] = 0.61;
			GreenArray[8, 3] = 0.542;
			GreenArray[9, 3] = 0.5;
			GreenArray[10, 3] = 0.5;
			GreenArray[0, 4] = 0.525;
			GreenArray[1, 4] = 0.712;
			GreenArray[2, 4] = 0.847;
			GreenArray[3, 4] = 0.864;
			GreenArray[4, 4] = 0.814;
			GreenArray[5, 4] = 0.78;
			GreenArray[6, 4] = 0.695;
			GreenArray[7, 4] = 0.61;
			GreenArray[8, 4] = 0.576;
			GreenArray[9, 4] = 0.55;
			GreenArray[10, 4] = 0.55;

			Margin24 = GreenArray[10, 0];
			// Above a depth ratio of 5 the tabulated constants at 5 are used, because the spline
			// is not extrapolated.
			if (DepthRatio > Margin24)
			{
				for (int j = 0; j < 4; j++)
				{
					result[j] = GreenArray[10, j + 1];
				}
			}
			else
			{
				for (int i = 0; i < NUM_RESULT_FIELDS; i++)
				{
					DepthArray[i] = GreenArray[i, 0];
				}

				for (int j = 0; j < 4; j++)
				{
					for (int i = 0; i < NUM_RESULT_FIELDS; i++)
					{
						CAArray[i] = GreenArray[i, j + 1];
					}

					// Each of the four coefficient columns is splined on its own over depth ratios
					// 0 to 5 in steps of 0.5.
					var CSplA = CSplineA(DepthArray, CAArray, CSplArray, out Margin24, 1, 1);
					result[j] = CSplA[0, 0];
				}
			}

			return result;
		} // end sandab 


		/// <summary>
		/// Computes the cubic spline coefficients and, unless asked for the coefficients only, interpolates at the given points.
		/// </summary>
		///<param name="Xa">known x values</param>
		///<param name="YA">known y values</param>
		///<param name="Xint">interpolation points</param>
		///<param name="doubleOutput">returns a value to be calculated</param>
		///<param name="Out">if 2 pass back the coefficient matrix otherwise output the cubic spline values for the xint</param>
		///<param name="etype">End Boundary Conditions: 1 = not-a-knot, 2 = second derivative</param>
		///<param name="End1">First End Point</param>
		///<param name="End2">Second End Point</param>
		///<returns>Either the following matrix (Out = 2) or the interpolated values:
		///<br>1  The second derivative term</br>
		///<br>2  The b0 term</br>
		///<br>3  The b1 term</br>
		///<br>4  The b2 term</br>
		///<br>5  The b3 term</br>
		///</returns>
		private double[,] CSplineA(double[] Xa, double[] YA, double[] Xint, out double doubleOutput, int Out = 1, int etype = 1, double End1 = 0, double End2 = 0)
		{
			// initailise the out value
			doubleOutput = 0.0;

			int n = Xa.GetLength(0);

			double[] H = new double[n - 1];
			double[] Delta = new double[n - 1];
			double[,] returnResult;

			for (int i = 0; i < n - 1; i++)
			{
				H[i] = Xa[i + 1] - Xa[i];
				Delta[i] = (YA[i + 1] - YA[i]) / H[i];
			}

			double[] AB = new double[n];
			double[] BB = new double[n];
			double[] CB = new double[n];
			double[] RB = new double[n];

			// assign default variables based on the Type
			switch (etype)
			{
				case 1:
					// not-a-knot
					RB[0] = End1;
					// With etype 1, the end rows make the second derivative equal End1 and End2,
					// which default to 0. This is a natural spline end condition.
					RB[n - 1] = End2;
					AB[0] = 0.0;
					BB[0] = 1.0;
					CB[0] = 0.0;
					AB[n - 1] = 0.0;
					BB[n - 1] = 1.0;
					CB[n - 1] = 0.0;
					break;
				case 2:
					// second derivative
					RB[0] = 6.0 * (Delta[0] - End1);
					RB[n - 1] = 6.0 * (End2 - Delta[n - 2]);
					BB[0] = 2.0 * H[0];
					CB[0] = H[0];
					AB[0] = 0.0;
					CB[n - 1] = 0.0;
					AB[n - 1] = H[n - 2];
					BB[n - 1] = 2.0 * H[n - 2];
					break;
			}  // choose one of the two conditions

			// assign the default variables based on end conditions
			for (int i = 1; i < n - 1; i++)
			{
				AB[i] = H[i - 1];
				BB[i] = 2.0 * (H[i - 1] + H[i]);
				CB[i] = H[i];
				RB[i] = 6.0 * (Delta[i] - Delta[i - 1]);
			}

			double[,] CX = TriSolve(AB, BB, CB, RB);

			//'Strip out the matrix to the Xa and Xint
			for (int i = 0; i < n - 1; i++)
			{
				CX[i, 1] = YA[i];
				// These are the b1, b2 and b3 Taylor coefficients of each interval. They are
				// worked out from the second derivatives in column 0.
				CX[i, 2] = Delta[i] - H[i] / 6.0 * (2.0 * CX[i, 0] + CX[i + 1, 0]);
				CX[i, 3] = CX[i, 0] / 2.0;
				CX[i, 4] = (CX[i + 1, 0] - CX[i, 0]) / (6.0 * H[i]);
			}

			if (Out == 2)
			{
				// return the array
				returnResult = CX;
			}
			else
			{
				// return the spline interpolation
				returnResult = Splineint(Xa, YA, CX, Xint);
			}

			return returnResult;
		} // end of CSplineA

		/// <summary>
		/// Evaluates the cubic spline at the interpolation points.
		/// </summary>
		///<param name="Xa">known x values</param>
		///<param name="YA">known y values</param>
		///<param name="y2a">spline coefficients from CSplineA</param>
		///<param name="Xint">vector of interpolation points (m)</param>
		///<returns>Result again is a vector of (Xint,6)
		///<br>1.  Interpolated value of the function at Xint</br>
		///<br>2.  First derivative of interpolated function</br>
		///<br>3.  Second</br>
		///<br>4.  Radius of curvature</br>
		///<br>5.  Angle between the slope lines in radians</br>
		///<br>6.  Length of chord to the previous point</br>
		///</returns>
		private double[,] Splineint(double[] Xa, double[] YA, double[,] y2a, double[] Xint)
		{
			// temporary storage variables
			double xVar = 0.0;
			double cVar = 0.0;
			double hVar = 0.0;
			double nVar = 0.0;
			double yVar = 0.0;
			double zVar = 0.0;
			double b0 = 0.0;
			double b1 = 0.0;
			double b2 = 0.0;
			double b3 = 0.0;
			double dfirst = 0.0;
			double dfact = 0.0;

			int n = Xa.GetLength(0);
			int m = Xint.GetLength(0);

			double[,] result = new double[m, 6];

			int jl = 0;
			for (int i = 0; i < m; i++)
			{
				// When only one point is given, xVar stays at 0 and is not read from Xint, so the
				// single interpolation is made at 0. SandAB passes a length-2 array, so m is 2 and
				// both points are read.
				if (m > 1)
				{
					xVar = Xint[i];
				}

				//'Find where Xint falls in the Xa intervals
				cVar = -1.0;
				hVar = -1.0;
				if (xVar > Xa[jl])
				{
					while (((cVar < 0.0 && hVar < 0.0) || (cVar > 0.0 && hVar > 0.0)) && jl < n)
					{
						nVar = Xa[jl];
						double mVar = Xa[jl + 1];

						cVar = nVar - xVar;
						hVar = mVar - xVar;
						jl = jl + 1;
					}

					jl = jl - 1;
				}
				else
				{
					jl = 0;
				}

				// eval interpolation
				yVar = (xVar - Xa[jl]);

				b0 = y2a[jl, 1];
				b1 = y2a[jl, 2];
				b2 = y2a[jl, 3];
				b3 = y2a[jl, 4];
				result[i, 0] = b0 + b1 * yVar + b2 * (Math.Pow(yVar, (2.0))) + b3 * (Math.Pow(yVar, (3.0)));
				result[i, 1] = b1 + 2.0 * b2 * yVar + 3.0 * b3 * (Math.Pow(yVar, (2.0)));
				result[i, 2] = 2.0 * b2 + 6.0 * b3 * yVar;
				if (Math.Abs(result[i, 2]) > (1.0E-10))
				{
					result[i, 3] = Math.Pow(1.0 + Math.Pow(result[i, 1], (2.0)), (1.5)) / result[i, 2];
				}

				if (i > 0)
				{
					zVar = Math.Pow((Math.Pow((Xint[i] - Xint[i - 1]), (2.0)) + Math.Pow((result[i, 0] - result[i - 1, 0]), (2.0))), (0.5));

					dfirst = Math.Atan(result[i, 1]) - Math.Atan(result[i - 1, 1]);

					if (dfirst != 0.0)
					{
						dfact = zVar / 2.0 / Math.Sin(dfirst / 2.0);
					}
					result[i, 4] = dfirst + dfact;
					result[i, 5] = zVar; // this is the chord length
				}
			}

			return result;
		} // call of sub Splineint

		/// <summary>
		/// Solves the tridiagonal system for the spline second derivatives
		/// </summary>
		///<param name="a">Sub diagonal</param>
		///<param name="B">Diagonal</param>
		///<param name="c">Super diagonal</param>
		///<param name="R">Right hand side</param>
		///<returns>the solution in the first column of the returned matrix</returns>
		private double[,] TriSolve(double[] a, double[] B, double[] c, double[] R)
		{
			int n = a.GetLength(0);

			double[,] returnResult = new double[n, 5];
			double[] Gam = new double[n];
			double Bet = 0.0;

			// This is the Thomas algorithm, with no pivoting. A zero pivot leaves that row's value
			// at 0 and does not throw.
			if (B[0] != 0.0)
			{
				Bet = B[0];
				returnResult[0, 0] = R[0] / Bet;
			}
			for (int i = 1; i < n; i++)
			{
				Gam[i] = c[i - 1] / Bet;
				Bet = B[i] - a[i] * Gam[i];

				if (Bet != 0.0)
				{
					returnResult[i, 0] = (R[i] - a[i] * returnResult[i - 1, 0]) / Bet;
				}
			}

			for (int i = n - 2; i >= 0; i--)
			{
				returnResult[i, 0] = returnResult[i, 0] - Gam[i + 1] * returnResult[i + 1, 0];
			}

			return returnResult;

		}

		#endregion
		#endregion

		#endregion

		#region -  Static Methods  -

		/// <summary>
		/// Returns whether the specified double value is Infinity or NotANumber
		/// </summary>
		///<param name="testNum">The double value to be compared.</param>
		public static bool IsInfinityOrNaN(double testNum)
		{
			if (double.IsNaN(testNum) || double.IsInfinity(testNum))
			{
				return true;
			}
			return false;
		}

		#endregion

		#region -  Private Methods  -

		/// <summary>
		/// Gets the next possible pole that is appropriate and suited to the calculation.
		/// </summary>
		/// <param name="startEmbedmentDepth">The embedment depth to start the next pole from.</param>
		/// <returns>A boolean determining if we've found a pole of the same type up from the original input pole</returns>
		private bool GetNextSizePole(double? startEmbedmentDepth)
		{
			bool isNextPoleFound = false;
			Pole nextPole = null;
			Pole currentSize = DerivedPole.RequestedPole;

			// get the next pole based on the catagories of the type of poles
			// This has to be matching on TYPE, ULTIMATE TIP LOAD and LENGTH
			nextPole = myDB.Poles.Include(path => path.PoleType).Where(p => p.PoleTypeID == currentSize.PoleTypeID && p.Length > currentSize.Length && p.UltimateTipLoad >= currentSize.UltimateTipLoad && p.Stay == currentSize.Stay && p.PoleClass == currentSize.PoleClass).OrderBy(p => p.Length).ThenBy(p => p.UltimateTipLoad).FirstOrDefault();

			if (nextPole != null)
			{
				DerivedPole.RequestedPole = nextPole;
				DerivedPole.AssignInitialValues(startEmbedmentDepth);
				DerivedPole.DetermineDerivedValuesInitial();
				isNextPoleFound = true;
			}

			return isNextPoleFound;
		}

		#endregion

	}

}
