/*
 * Runs the earthing demonstrations in order on the console. It logs a few events through three
 * listeners, then builds a copper mesh with corner stakes in two-layer soil and calculates it
 * twice: first with the default fault, then with a 1000 A fault. It also shows that a calculator
 * with no grid is refused. The same grid is written to XML and to binary and read back, and
 * Describe turns each copy into text so that equality is a string compare. A legacy document
 * supplies a single rod that is checked against the hand formula, and allowable touch voltages are
 * listed for every curve; the grid view window also uses BuildGrid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SourceLevels = System.Diagnostics.SourceLevels;
using System.IO;
using System.Xml;
using Dravirix.Diagnostics;
using Dravirix.Engineering;
using Dravirix.Engineering.Earthing;
using Dravirix.Math;

namespace DravirixExample
{
	/// <summary>
	/// Builds and calculates an earth grid, saves and loads it, looks up allowable touch voltages
	/// and logs through filtered listeners.
	/// </summary>
	public static class EarthingExample
	{
		/// <summary>
		/// A legacy AVC document holding one stake in 100 ohm-metre soil.
		/// </summary>
		private const string LegacyAvcDocument =
			"<AVCDocument><SegmentationList>" +
			"<GroupList><Group GroupName=\"Legacy stake\" OuterRadius=\"0.008\" InnerRadius=\"0\" GroupType=\"2\" IsCovered=\"0\" Conductivity=\"58000000\">" +
			"<Segment><Coords X=\"0\" Y=\"0\" Z=\"0\" /><Coords X=\"0\" Y=\"0\" Z=\"3\" /></Segment>" +
			"</Group></GroupList>" +
			"<SoilModel><SoilLayer Resistivity=\"100\" Depth=\"10\" /></SoilModel>" +
			"<SystemFrequency Frequency=\"50\" />" +
			"</SegmentationList></AVCDocument>";

		/// <summary>
		/// Runs every earthing job in turn and prints what comes out.
		/// </summary>
		public static int Run(string[] args)
		{
			// The three listeners receive the same events and differ only in name and filter, so
			// the printed lines show which events each filter lets through.
			ConsoleLogListener all = new ConsoleLogListener("all");
			ConsoleLogListener gridOnly = new ConsoleLogListener("grid only");
			gridOnly.Filter = new SourceFilter("Grid");
			ConsoleLogListener muted = new ConsoleLogListener("muted");
			muted.Filter = new EventTypeFilter(SourceLevels.Off);
			Log.Listeners.Add(all);
			Log.Listeners.Add(gridOnly);
			Log.Listeners.Add(muted);

			Console.WriteLine("== Logging: listener 'all' has no filter, 'grid only' a SourceFilter(\"Grid\"), 'muted' an EventTypeFilter(Off)");
			// The two sources, "Grid" and "Soil", give the source filter something to tell apart,
			// and Indent and Unindent bracket only the warning, so only that event is written at
			// the deeper level.
			Log.LogInformation("Grid", 1, "building the example grid");
			Log.Indent();
			Log.LogWarning("Soil", 2, "two-layer soil model in use");
			Log.Unindent();
			Log.LogError("Grid", 3, "example error event");
			// Log.Listeners is shared and static, so a listener left in it would keep printing
			// during every later section.
			Log.Listeners.Remove(gridOnly);
			Log.Listeners.Remove(muted);
			// The calculator's own progress lines go to 'all' only from here on.
			Log.Listeners.Remove(all);

			Console.WriteLine();
			Console.WriteLine("== Build: 10 m x 10 m mesh at 0.5 m with a centre cross, four 2.5 m stakes at the corners");
			EarthGrid grid = BuildGrid();
			PrintGrid(grid);

			Console.WriteLine();
			Console.WriteLine("== Calculate with the default fault (1 A at the first grid point)");
			grid.UseDefaultFault = true;
			// The calculator is made once and reused below after the fault list changes, so both
			// runs work on the same grid object.
			EarthGridCalculator calculator = new EarthGridCalculator(grid);
			calculator.Calculate();
			PrintResults(grid, calculator);

			Console.WriteLine();
			// Indexing Count - 1 requires the grid to have at least one point.
			Point3 last = grid.Points[grid.Points.Count - 1];
			Console.WriteLine("== Calculate with a 1000 A fault at the last grid point " + last);
			// The default fault is switched off before the 1000 A fault is added, so that the
			// second calculation is driven by the added fault, as the heading above says.
			grid.UseDefaultFault = false;
			grid.Faults.Add(new FaultLocation(last, new Complex(1000, 0)));
			calculator.Calculate();
			PrintResults(grid, calculator);

			Console.WriteLine();
			Console.WriteLine("== Calculate with no grid set");
			try
			{
				// A calculator made without a grid is expected to throw; any exception is caught
				// and only its message is printed, so the run goes on.
				new EarthGridCalculator().Calculate();
			}
			catch (Exception ex)
			{
				Console.WriteLine("Refused: " + ex.Message);
			}

			Console.WriteLine();
			Console.WriteLine("== Save and load");
			string xml = SaveXml(grid);
			EarthGrid fromXml = EarthGridXmlSerializer.Deserialize(StartReading(xml));
			
			// Equality is checked on Describe's text rather than on object identity, so IDs,
			// results and coordinates to 15 significant digits must all survive the round trip.
			Console.WriteLine("XML: " + xml.Length + " characters; loaded grid equals the saved one: " + (Describe(fromXml) == Describe(grid)));
			byte[] binary = SaveBinary(grid);
			EarthGrid fromBinary = EarthGridBinarySerializer.Deserialize(new BinaryReader(new MemoryStream(binary)));
			Console.WriteLine("Binary: " + binary.Length + " bytes; loaded grid equals the saved one: " + (Describe(fromBinary) == Describe(grid)));
			// The legacy document goes through the same XML deserializer as the current format,
			// and CheckSingleRod later changes the grid it returns.
			EarthGrid legacy = EarthGridXmlSerializer.Deserialize(StartReading(LegacyAvcDocument));
			Console.WriteLine("Legacy AVC document read:");
			PrintGrid(legacy);

			Console.WriteLine();
			Console.WriteLine("== Hand check: one 3 m rod, radius 8 mm, in uniform 100 ohm-metre soil");
			CheckSingleRod(legacy);

			Console.WriteLine();
			Console.WriteLine("== Allowable touch voltage at 0.5 s and 1 s");
			foreach (AllowableTouchVoltageCurve curve in Enum.GetValues(typeof(AllowableTouchVoltageCurve)))
			{
				// The curve name is padded to 36 characters and each voltage is right-aligned in 8
				// with one decimal, e.g. 123.45 prints as "   123.5 V".
				Console.WriteLine(string.Format("{0,-36} {1,8:0.0} V {2,8:0.0} V", curve, AllowableTouchVoltage.AllowableVoltage(curve, 0.5), AllowableTouchVoltage.AllowableVoltage(curve, 1.0)));
			}
			return 0;
		}

		/// <summary>
		/// A mesh group and a stake group in two-layer soil, segmented as the library does by default.
		/// </summary>
		internal static EarthGrid BuildGrid()
		{
			EarthGrid grid = new EarthGrid();
			grid.Name = "Example substation";
			grid.SoilLayers.Add(new SoilLayer(100, 1.0));
			grid.SoilLayers.Add(new SoilLayer(300, 0));

			SegmentGroup mesh = new SegmentGroup();
			mesh.Name = "Mesh";
			mesh.GroupType = SegmentGroupType.Grid;
			mesh.OuterRadius = 0.005;
			mesh.Material = Material.Copper;
			grid.SegmentGroups.Add(mesh);
			// Read as start x, y, z then end x, y, z: the four sides of the 10 m square at z =
			// 0.5, then the cross through x = 5 and y = 5, giving 4 × 10 + 2 × 10 = 60 m of
			// conductor.
			mesh.Segments.Add(new Segment(0, 0, 0.5, 10, 0, 0.5));
			mesh.Segments.Add(new Segment(10, 0, 0.5, 10, 10, 0.5));
			mesh.Segments.Add(new Segment(10, 10, 0.5, 0, 10, 0.5));
			mesh.Segments.Add(new Segment(0, 10, 0.5, 0, 0, 0.5));
			mesh.Segments.Add(new Segment(5, 0, 0.5, 5, 10, 0.5));
			mesh.Segments.Add(new Segment(0, 5, 0.5, 10, 5, 0.5));

			SegmentGroup stakes = new SegmentGroup();
			stakes.Name = "Stakes";
			stakes.GroupType = SegmentGroupType.Stake;
			stakes.OuterRadius = 0.008;
			stakes.Material = Material.Copper;
			grid.SegmentGroups.Add(stakes);
			// Each of the four (x, y) corners gets a vertical stake from z = 0.5 to 3.0, giving 4
			// × 2.5 = 10 m of stake conductor.
			foreach (double x in new double[] { 0, 10 })
			{
				foreach (double y in new double[] { 0, 10 })
				{
					stakes.Segments.Add(new Segment(x, y, 0.5, x, y, 3.0));
				}
			}

			// Segmentation runs only once every segment is in place; afterwards only the mesh gets
			// the finer count of 40, while the stakes keep the default.
			grid.DefaultSegmentation();
			mesh.FineSegmentation(40);
			return grid;
		}

		/// <summary>
		/// Prints the soil layers and the groups with their segment counts.
		/// </summary>
		private static void PrintGrid(EarthGrid grid)
		{
			foreach (SoilLayer layer in grid.SoilLayers)
			{
				Console.WriteLine(string.Format("  soil layer {0}: {1} ohm-metre, depth {2} m", layer.Layer, layer.Resistivity, layer.Depth));
			}
			foreach (SegmentGroup group in grid.SegmentGroups)
			{
				Console.WriteLine(string.Format("  group '{0}' ({1}): {2} segments, {3:0.00} m of conductor", group.Name, group.GroupType, group.Segments.Count, group.TotalConductorLength));
			}
			Console.WriteLine("  " + grid.Points.Count + " grid points");
		}

		/// <summary>
		/// Prints the fault impedance, potential rise, group currents and two surface potentials.
		/// </summary>
		private static void PrintResults(EarthGrid grid, EarthGridCalculator calculator)
		{
			foreach (FaultLocation fault in grid.Faults)
			{
				Console.WriteLine(string.Format("  fault at {0}, I = {1} A: Z = {2} ohm, EPR = {3} V", fault.Location, Format(fault.FaultCurrent), Format(fault.CalculatedImpedance), Format(fault.EarthPotentialRise)));
			}
			foreach (SegmentGroup group in grid.SegmentGroups)
			{
				Console.WriteLine(string.Format("  group '{0}' leakage current {1} A", group.Name, Format(group.LeakageCurrent)));
			}
			foreach (Point3 point in new Point3[] { new Point3(2.5, 2.5, 0), new Point3(20, 5, 0) })
			{
				Console.WriteLine(string.Format("  potential at surface point {0}: {1} V", point, Format(calculator.CalculatePotential(point))));
			}
		}

		/// <summary>
		/// Compares the calculated resistance of the legacy single rod, made uniform and finely
		/// segmented, with R = rho / (2 pi L) (ln(4L/a) - 1).
		/// </summary>
		private static void CheckSingleRod(EarthGrid rod)
		{
			// Changes the caller's grid: its first group is refined and the default fault is
			// switched on.
			rod.SegmentGroups[0].FineSegmentation(10);
			rod.UseDefaultFault = true;
			new EarthGridCalculator(rod).Calculate();
			// The real part of the first fault's impedance is taken as the rod resistance.
			double calculated = rod.Faults[0].CalculatedImpedance.Real;
			double rho = 100, length = 3, radius = 0.008;
			// For L = 3 and a = 0.008: 4L/a = 1500, ln 1500 − 1 ≈ 6.313, and 100 / (2π·3) ≈ 5.305,
			// so R ≈ 33.49 ohm.
			double textbook = rho / (2 * System.Math.PI * length) * (System.Math.Log(4 * length / radius) - 1);
			// The difference is relative to the formula and is positive when the calculation is
			// higher; e.g. 34.0 against 33.49 shows about 1.5 %.
			Console.WriteLine(string.Format("  calculated R = {0:0.00} ohm ({1} segments), textbook R = {2:0.00} ohm, difference {3:0.0} %",
				calculated, rod.SegmentGroups[0].Segments.Count, textbook, 100 * (calculated - textbook) / textbook));
		}

		/// <summary>
		/// Everything a grid holds, as text, with numbers to the 15 digits XML keeps; loading puts
		/// segments in another order, so they are listed by ID.
		/// </summary>
		private static string Describe(EarthGrid grid)
		{
			StringBuilder text = new StringBuilder();
			// Calculated values such as leakage currents, segment voltages and impedances are
			// included, so a loaded grid compares equal only if its results round-trip too.
			text.AppendLine(grid.ID + " " + grid.Name + " " + grid.UseDefaultFault + " " + grid.CalculationResultsValid);
			foreach (SegmentGroup group in grid.SegmentGroups)
			{
				text.AppendLine(group.ID + " " + group.Name + " " + group.GroupType + " " + group.OuterRadius + " " + group.InnerRadius + " " + group.Material.Conductivity + " " + group.Covered + " " + group.LeakageCurrent);
				List<string> segments = new List<string>();
				foreach (Segment segment in group.Segments)
				{
					segments.Add(segment.ID + " " + segment.Start.ToString("G15") + " " + segment.End.ToString("G15") + " " + segment.LeakageCurrent + " " + segment.SegmentVoltage);
				}
				// An ordinal sort gives the same order however the segments were loaded and
				// whatever the culture.
				segments.Sort(StringComparer.Ordinal);
				text.AppendLine(string.Join(Environment.NewLine, segments));
			}
			foreach (SoilLayer layer in grid.SoilLayers)
			{
				text.AppendLine(layer.Resistivity + " " + layer.Depth);
			}
			foreach (FaultLocation fault in grid.Faults)
			{
				text.AppendLine(fault.Location.ToString("G15") + " " + fault.FaultCurrent + " " + fault.CalculatedImpedance);
			}
			foreach (InputImpedance impedance in grid.Impedances)
			{
				text.AppendLine(impedance.Location.ToString("G15") + " " + impedance.Impedance + " " + impedance.CalculatedCurrent);
			}
			return text.ToString();
		}

		/// <summary>
		/// A complex number as "real + imaginary j" with three decimals.
		/// </summary>
		private static string Format(Complex value)
		{
			// The sign is printed separately and the imaginary part as its absolute value, so
			// (3.2, −0.5) gives "3.200 - 0.500j" rather than "+ -0.500j".
			return string.Format("{0:0.000} {1} {2:0.000}j", value.Real, value.Imaginary < 0 ? "-" : "+", System.Math.Abs(value.Imaginary));
		}

		/// <summary>
		/// The grid written as XML.
		/// </summary>
		private static string SaveXml(EarthGrid grid)
		{
			StringWriter text = new StringWriter();
			// Disposing the XmlWriter flushes it, so the StringWriter holds the whole document
			// before ToString is read.
			using (XmlWriter writer = XmlWriter.Create(text))
			{
				EarthGridXmlSerializer.Serialize(writer, grid);
			}
			return text.ToString();
		}

		/// <summary>
		/// A reader positioned on the root element of the given XML.
		/// </summary>
		private static XmlReader StartReading(string xml)
		{
			XmlReader reader = XmlReader.Create(new StringReader(xml));
			// MoveToContent skips the XML declaration and whitespace, leaving the reader on the
			// root element the deserializer reads.
			reader.MoveToContent();
			return reader;
		}

		/// <summary>
		/// The grid written in the binary form.
		/// </summary>
		private static byte[] SaveBinary(EarthGrid grid)
		{
			MemoryStream stream = new MemoryStream();
			EarthGridBinarySerializer.Serialize(new BinaryWriter(stream), grid);
			// ToArray returns the stream's whole contents, whatever the current position.
			return stream.ToArray();
		}
	}
}
