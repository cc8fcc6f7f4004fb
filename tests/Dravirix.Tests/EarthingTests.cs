/*
 * Tests that build earth grids from conductor segments in layered soil and check the whole cycle
 * on them. A grid is segmented when built, and a calculator fills in fault impedance, earth
 * potential rise and leakage currents. The calculator also gives potentials at chosen points, and
 * the grid must keep its results through XML and binary round trips. Allowable touch voltage
 * lookups are checked per curve and per range. Most tests share BuildGrid and call Calculate
 * before reading any results.
 */
using System;
using System.IO;
using System.Xml;
using Dravirix.Engineering;
using Dravirix.Engineering.Earthing;
using Dravirix.Math;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Dravirix.Tests
{
	/// <summary>
	/// Earth grids: building and segmenting, calculating, point potentials and saving.
	/// </summary>
	[TestClass]
	public class EarthingTests
	{
		/// <summary>
		/// A 4 m square mesh at 0.5 m with a centre cross, and one stake from 0.5 m to 2 m through
		/// the interface of two soil layers at 1 m.
		/// </summary>
		private static EarthGrid BuildGrid()
		{
			EarthGrid grid = new EarthGrid();
			// The 1.0 here is the 1 m interface named in the summary, and the stake below must
			// cross it; the test at the end of the document expects 300 back from
			// SoilLayers[1].Resistivity.
			grid.SoilLayers.Add(new SoilLayer(100, 1.0));
			grid.SoilLayers.Add(new SoilLayer(300, 0));
			SegmentGroup mesh = new SegmentGroup();
			mesh.OuterRadius = 0.005;
			mesh.GroupType = SegmentGroupType.Grid;
			grid.SegmentGroups.Add(mesh);
			// The four edges form the 4 m square perimeter and the last two form the centre cross,
			// which meet at (2, 2, 0.5).
			mesh.Segments.Add(new Segment(0, 0, 0.5, 4, 0, 0.5));
			mesh.Segments.Add(new Segment(4, 0, 0.5, 4, 4, 0.5));
			mesh.Segments.Add(new Segment(4, 4, 0.5, 0, 4, 0.5));
			mesh.Segments.Add(new Segment(0, 4, 0.5, 0, 0, 0.5));
			mesh.Segments.Add(new Segment(2, 0, 0.5, 2, 4, 0.5));
			mesh.Segments.Add(new Segment(0, 2, 0.5, 4, 2, 0.5));
			SegmentGroup stake = new SegmentGroup();
			stake.OuterRadius = 0.008;
			stake.GroupType = SegmentGroupType.Stake;
			grid.SegmentGroups.Add(stake);
			stake.Segments.Add(new Segment(4, 4, 0.5, 4, 4, 2));
			// This runs after every segment of both groups has been added, so the assertions below
			// see the split segments and points.
			grid.DefaultSegmentation();
			return grid;
		}

		[TestMethod]
		public void BuildingSplitsAtCrossingsAndLayerInterface()
		{
			EarthGrid grid = BuildGrid();

			// The cross is split at the centre, and the stake at the 1 m layer interface; a
			// segment overlapping an existing one is refused.
			Assert.AreEqual(2, grid.SegmentGroups[1].Segments.Count);
			// The mesh length is 4 × 4 m of perimeter plus two 4 m cross bars: 16 + 8 = 24 m, and
			// splitting must not change that total.
			Assert.AreEqual(16.0 + 8.0, grid.SegmentGroups[0].TotalConductorLength, 1e-9);
			// The test treats a nonzero point number as meaning the crossing point and the
			// interface point on the stake both exist as grid points.
			Assert.AreNotEqual(0, grid.Points.GetPointNumber(new Point3(2, 2, 0.5)));
			Assert.AreNotEqual(0, grid.Points.GetPointNumber(new Point3(4, 4, 1.0)));
			// The segment from (1, 0) to (3, 0) lies on the existing bottom edge, so Add is
			// expected to throw.
			Assert.ThrowsException<Exception>(() => grid.SegmentGroups[0].Segments.Add(new Segment(1, 0, 0.5, 3, 0, 0.5)));
		}

		[TestMethod]
		public void CalculateWithDefaultFaultAndFaultOnLastPoint()
		{
			EarthGrid grid = BuildGrid();
			grid.UseDefaultFault = true;
			EarthGridCalculator calculator = new EarthGridCalculator(grid);
			calculator.Calculate();
			Complex defaultZ = grid.Faults[0].CalculatedImpedance;
			// The leakage of both groups together is expected to total 1.0 in real part under the
			// default fault.
			Complex leakage = grid.SegmentGroups[0].LeakageCurrent + grid.SegmentGroups[1].LeakageCurrent;

			Assert.IsTrue(grid.CalculationResultsValid);
			Assert.IsTrue(defaultZ.Real > 5 && defaultZ.Real < 50, "Z = " + defaultZ);
			Assert.AreEqual(1.0, leakage.Real, 1e-3);

			// The last point (the stake's foot) used to be read one entry too far on.
			grid.UseDefaultFault = false;
			// This places a 100 A fault on the highest-numbered point, and UseDefaultFault is
			// cleared so that Faults[0] is read back below.
			grid.Faults.Add(new FaultLocation(grid.Points[grid.Points.Count - 1], new Complex(100, 0)));
			calculator.Calculate();
			FaultLocation fault = grid.Faults[0];

			// The test expects the impedance to match the default-fault result within 1%,
			// whichever point the fault is placed on.
			Assert.AreEqual(defaultZ.Real, fault.CalculatedImpedance.Real, 0.01 * defaultZ.Real);
			// The rise must equal the 100 A fault current times the real impedance.
			Assert.AreEqual(100 * fault.CalculatedImpedance.Real, fault.EarthPotentialRise.Real, 1e-6);
		}

		[TestMethod]
		public void CalculateWithoutGridFailsWithItsMessage()
		{
			// A calculator built with no grid must throw with exactly this message.
			Exception ex = Assert.ThrowsException<Exception>(() => new EarthGridCalculator().Calculate());
			Assert.AreEqual("Set the Earth Grid before calculating", ex.Message);
		}

		[TestMethod]
		public void PotentialFallsAwayFromTheGrid()
		{
			EarthGrid grid = BuildGrid();
			grid.UseDefaultFault = true;
			EarthGridCalculator calculator = new EarthGridCalculator(grid);
			calculator.Calculate();
			double epr = grid.Faults[0].EarthPotentialRise.Real;

			// Both points are at the surface, z = 0: (1, 1) lies inside the mesh and (40, 2) lies
			// 36 m beyond its edge.
			double inside = calculator.CalculatePotential(new Point3(1, 1, 0)).Real;
			double far = calculator.CalculatePotential(new Point3(40, 2, 0)).Real;

			Assert.IsTrue(inside < epr && far < inside && far > 0, inside + " " + far + " of " + epr);
		}

		[TestMethod]
		public void SingleRodInUniformSoilMatchesTextbook()
		{
			EarthGrid grid = new EarthGrid();
			grid.SoilLayers.Add(new SoilLayer(100, 10));
			SegmentGroup rod = new SegmentGroup();
			rod.OuterRadius = 0.008;
			grid.SegmentGroups.Add(rod);
			rod.Segments.Add(new Segment(0, 0, 0, 0, 0, 3));
			rod.FineSegmentation(10);
			grid.UseDefaultFault = true;
			new EarthGridCalculator(grid).Calculate();

			// With ρ = 100, L = 3 and a = 0.008, this gives 100 / 18.85 × (ln 1500 − 1) ≈ 5.31 ×
			// 6.31 ≈ 33.5 Ω, which the test checks within ±3.35 Ω.
			double textbook = 100 / (2 * System.Math.PI * 3) * (System.Math.Log(4 * 3 / 0.008) - 1);
			Assert.AreEqual(textbook, grid.Faults[0].CalculatedImpedance.Real, 0.1 * textbook);
		}

		[TestMethod]
		public void XmlAndBinaryRoundTripsKeepTheGrid()
		{
			EarthGrid grid = BuildGrid();
			grid.UseDefaultFault = true;
			// A frequency other than the default is set here so the XML check below can show it
			// survived the round trip.
			grid.SystemFrequency = 60;
			new EarthGridCalculator(grid).Calculate();

			StringWriter text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text))
			{
				EarthGridXmlSerializer.Serialize(writer, grid);
			}
			XmlReader reader = XmlReader.Create(new StringReader(text.ToString()));
			// The reader is placed on the root element before Deserialize reads it.
			reader.MoveToContent();
			EarthGrid fromXml = EarthGridXmlSerializer.Deserialize(reader);
			MemoryStream stream = new MemoryStream();
			EarthGridBinarySerializer.Serialize(new BinaryWriter(stream), grid);
			// The stream is rewound so the binary reader starts at the first byte written.
			stream.Position = 0;
			EarthGrid fromBinary = EarthGridBinarySerializer.Deserialize(new BinaryReader(stream));
			Assert.AreEqual(60, fromXml.SystemFrequency);

			foreach (EarthGrid loaded in new EarthGrid[] { fromXml, fromBinary })
			{
				Assert.AreEqual(grid.ID, loaded.ID);
				Assert.AreEqual(SegmentGroupType.Stake, loaded.SegmentGroups[1].GroupType);
				Assert.AreEqual(grid.SegmentGroups[0].Segments.Count, loaded.SegmentGroups[0].Segments.Count);
				Assert.AreEqual(300, loaded.SoilLayers[1].Resistivity);
				Assert.IsTrue(loaded.CalculationResultsValid);
				Assert.AreEqual(grid.Faults[0].CalculatedImpedance.Real, loaded.Faults[0].CalculatedImpedance.Real, 1e-9);
				Assert.AreEqual(grid.SegmentGroups[0].LeakageCurrent.Real, loaded.SegmentGroups[0].LeakageCurrent.Real, 1e-9);
			}
		}

		[TestMethod]
		public void XmlReadsLegacyAvcDocumentAndRefusesOtherRoots()
		{
			// The first soil layer stores its values as attributes and the second as child
			// elements, so both forms get read.
			string avc = "<AVCDocument><SegmentationList><GroupList>" +
				"<Group GroupName=\"Rod\" OuterRadius=\"0.008\" InnerRadius=\"0\" GroupType=\"4\" IsCovered=\"0\" Conductivity=\"58000000\">" +
				"<Segment><Coords X=\"0\" Y=\"0\" Z=\"0\" /><Coords X=\"0\" Y=\"0\" Z=\"3\" /></Segment></Group></GroupList>" +
				"<SoilModel><SoilLayer Resistivity=\"100\" Depth=\"10\" /><SoilLayer><Resistivity>300</Resistivity><Depth>20</Depth></SoilLayer></SoilModel>" +
				"</SegmentationList></AVCDocument>";
			XmlReader reader = XmlReader.Create(new StringReader(avc));
			reader.MoveToContent();

			EarthGrid grid = EarthGridXmlSerializer.Deserialize(reader);

			Assert.AreEqual("Rod", grid.SegmentGroups[0].Name);
			// The test expects the stored GroupType attribute to be read as Pipe.
			Assert.AreEqual(SegmentGroupType.Pipe, grid.SegmentGroups[0].GroupType);
			Assert.AreEqual(3.0, grid.SegmentGroups[0].TotalConductorLength, 1e-9);
			Assert.AreEqual(100, grid.SoilLayers[0].Resistivity);
			// Child elements written without whitespace between them are all read.
			Assert.AreEqual(20, grid.SoilLayers[1].Depth);

			// A root element other than AVCDocument must be refused with an exception.
			XmlReader other = XmlReader.Create(new StringReader("<Grid />"));
			other.MoveToContent();
			Assert.ThrowsException<Exception>(() => EarthGridXmlSerializer.Deserialize(other));
		}

		[TestMethod]
		public void AllowableTouchVoltagePerCurveAndRange()
		{
			foreach (AllowableTouchVoltageCurve curve in Enum.GetValues(typeof(AllowableTouchVoltageCurve)))
			{
				// Every defined curve must give a value between 0 and 2000 at 1.0.
				double volts = AllowableTouchVoltage.AllowableVoltage(curve, 1.0);
				Assert.IsTrue(volts > 0 && volts < 2000, curve + ": " + volts);
			}
			Assert.AreEqual(120, AllowableTouchVoltage.AllowableVoltage(AllowableTouchVoltageCurve.CB1_A1, 1.0));
			// The value 6.0 is expected to fall outside the range this curve accepts.
			Assert.ThrowsException<Exception>(() => AllowableTouchVoltage.AllowableVoltage(AllowableTouchVoltageCurve.EG0Aquatic5, 6.0));
			// A value that no enum member defines must throw.
			Assert.ThrowsException<Exception>(() => AllowableTouchVoltage.AllowableVoltage((AllowableTouchVoltageCurve)99, 1.0));
		}
	}
}
