/*
 * Writes an EarthGrid with its segment groups, segments, soil layers, faults and input impedances
 * to a binary stream, and rebuilds the grid from that stream. Serialize walks the grid from the
 * top down, writing each collection as an Int32 count followed by its items, and one private
 * overload writes each kind of item. Deserialize reads the same fields in the same order. The
 * stream has no field tags or version marker, so any field added, removed or reordered on one side
 * must be changed in the same way on the other. While reading, the grid's Deserializing flag is
 * set, and Loaded is called once every collection has been filled.
 */
using System;
using System.Linq;
using Dravirix.Math;
using System.IO;




namespace Dravirix.Engineering.Earthing
{
    public class EarthGridBinarySerializer
    {
        /// <summary>
        /// The Guid goes out as 16 raw bytes with no length prefix, so the reader must take exactly
        /// 16. Name is written as a length-prefixed string, and BinaryWriter.Write(string) throws
        /// on a null Name.
        /// </summary>
        public static void Serialize(BinaryWriter writer, EarthGrid grid)
        {
            // Grid properties
            writer.Write(grid.ID.ToByteArray());
            writer.Write(grid.Name);
            writer.Write(grid.UseDefaultFault);
            writer.Write(grid.SegmentationValid);
            writer.Write(grid.CalculationResultsValid);

            // Write the amount of groups
            writer.Write(grid.SegmentGroups.Count);
            // Each group's segments are nested inside its block, so group blocks vary in length
            // and the soil layer count only follows the last group.
            foreach (var group in grid.SegmentGroups)
                Serialize(writer, group);

            // Write the amount of layers
            writer.Write(grid.SoilLayers.Count);
            foreach (var layer in grid.SoilLayers)
                Serialize(writer, layer);

            // Faults and impedances have the same 56-byte shape, so swapping these two sections
            // would still read without error but would load data into the wrong collections.
            writer.Write(grid.Faults.Count);
            foreach (var fault in grid.Faults)
                Serialize(writer, fault);

            writer.Write(grid.Impedances.Count);
            foreach (var impedance in grid.Impedances)
                Serialize(writer, impedance);
        }

        /// <summary>
        /// Material is stored only as its conductivity double, and the reader rebuilds it with
        /// Material.FromConductivity. Any other Material state is not kept.
        /// </summary>
        private static void Serialize(BinaryWriter writer, SegmentGroup group)
        {
            writer.Write(group.ID.ToByteArray());
            writer.Write(group.Name);
            writer.Write(group.OuterRadius);
            writer.Write(group.InnerRadius);
            writer.Write(group.Material.Conductivity);
            writer.Write(group.Covered);
            // ToArgb packs alpha, red, green and blue into one Int32, for example opaque red is
            // 0xFFFF0000. Color.FromArgb restores the channels but not a named colour's identity.
            writer.Write(group.Colour.ToArgb());
            writer.Write(group.IncludeInCalcs);
            writer.Write(group.Visible);
            // The enum is stored as its integer value, so renumbering SegmentGroupType members
            // changes the meaning of existing streams.
            writer.Write((int)group.GroupType);
            writer.Write(group.LeakageCurrent.Real);
            writer.Write(group.LeakageCurrent.Imaginary);

            writer.Write(group.Segments.Count);
            foreach (Segment segment in group.Segments)
                Serialize(writer, segment);
        }

        /// <summary>
        /// Each segment is a fixed 96 bytes: a 16-byte Guid, 6 coordinate doubles (48 bytes), and
        /// two complex values of 16 bytes each.
        /// </summary>
        private static void Serialize(BinaryWriter writer, Segment segment)
        {
            writer.Write(segment.ID.ToByteArray());

            writer.Write(segment.Start.X);
            writer.Write(segment.Start.Y);
            writer.Write(segment.Start.Z);

            writer.Write(segment.End.X);
            writer.Write(segment.End.Y);
            writer.Write(segment.End.Z);

            writer.Write(segment.LeakageCurrent.Real);
            writer.Write(segment.LeakageCurrent.Imaginary);
            writer.Write(segment.SegmentVoltage.Real);
            writer.Write(segment.SegmentVoltage.Imaginary);
        }

        /// <summary>
        /// A layer is 16 bytes: resistivity first, then depth. It carries no ID, so layers are
        /// restored only by their position.
        /// </summary>
        private static void Serialize(BinaryWriter writer, SoilLayer currentLayer)
        {
            writer.Write(currentLayer.Resistivity);
            writer.Write(currentLayer.Depth);
        }

        /// <summary>
        /// The layout is location, then fault current, then calculated impedance: 7 doubles, or 56
        /// bytes.
        /// </summary>
        private static void Serialize(BinaryWriter writer, FaultLocation currentFault)
        {
            writer.Write(currentFault.Location.X);
            writer.Write(currentFault.Location.Y);
            writer.Write(currentFault.Location.Z);
            writer.Write(currentFault.FaultCurrent.Real);
            writer.Write(currentFault.FaultCurrent.Imaginary);

            writer.Write(currentFault.CalculatedImpedance.Real);
            writer.Write(currentFault.CalculatedImpedance.Imaginary);
        }

        /// <summary>
        /// The layout is location, then input impedance, then calculated current: 7 doubles, or 56
        /// bytes.
        /// </summary>
        private static void Serialize(BinaryWriter writer, InputImpedance impedance)
        {
            // Write the location
            writer.Write(impedance.Location.X);
            writer.Write(impedance.Location.Y);
            writer.Write(impedance.Location.Z);

            writer.Write(impedance.Impedance.Real);
            writer.Write(impedance.Impedance.Imaginary);
            writer.Write(impedance.CalculatedCurrent.Real);
            writer.Write(impedance.CalculatedCurrent.Imaginary);
        }




        public static EarthGrid Deserialize(BinaryReader reader)
        {
            EarthGrid retEntity = new EarthGrid();
            // Set before any collection is filled. EarthGridInputImpedanceCollection.Add skips
            // OnInputImpedanceAdded while this is true, so loading does not raise per-item added
            // events for impedances.
            retEntity.Deserializing = true;

            // Properties
            retEntity.ID = new Guid(reader.ReadBytes(16));
            // At the end of the stream, ReadBytes returns fewer than 16 bytes and the Guid
            // constructor throws, so a truncated header fails here instead of loading partly.
            retEntity.Name = reader.ReadString();
            retEntity.UseDefaultFault = reader.ReadBoolean();
            retEntity.SegmentationValid = reader.ReadBoolean();
            retEntity.CalculationResultsValid = reader.ReadBoolean();

            // A count of zero, or a negative one, leaves the loop body unrun and the collection
            // empty.
            int numGroups = reader.ReadInt32();
            for (int i = 0; i < numGroups; i++)
            {
                SegmentGroup newGroup = DeserializeSegmentGroup(reader);
                retEntity.SegmentGroups.Add(newGroup);
            }
            int numLayers = reader.ReadInt32();
            for (int i = 0; i < numLayers; i++)
            {
                SoilLayer newLayer = DeserializeSoilLayer(reader);
                retEntity.SoilLayers.Add(newLayer);
            }

            int numFaults = reader.ReadInt32();
            for (int i = 0; i < numFaults; i++)
            {
                FaultLocation newFault = DeserializeFaultLocation(reader);
                retEntity.Faults.Add(newFault);
            }

            int numImpedances = reader.ReadInt32();
            for (int i = 0; i < numImpedances; i++)
            {
                InputImpedance newImpedance = DeserializeInputImpedance(reader);
                retEntity.Impedances.Add(newImpedance);
            }
            // Loaded runs after all four collections are filled and while Deserializing is still
            // true. The flag is cleared only afterwards, so normal change notification resumes
            // last.
            retEntity.Loaded();
            retEntity.Deserializing = false;
            return retEntity;
        }

        private static SegmentGroup DeserializeSegmentGroup(BinaryReader reader)
        {
            SegmentGroup retEntity = new SegmentGroup();

            // Read Properties
            retEntity.ID = new Guid(reader.ReadBytes(16));
            retEntity.Name = reader.ReadString();
            retEntity.OuterRadius = reader.ReadDouble();
            retEntity.InnerRadius = reader.ReadDouble();
            // The conductivity double is turned back into a Material, mirroring the writer, which
            // stores only Material.Conductivity.
            retEntity.Material = Material.FromConductivity(reader.ReadDouble());
            retEntity.Covered = reader.ReadBoolean();
            retEntity.Colour = System.Drawing.Color.FromArgb(reader.ReadInt32());
            retEntity.IncludeInCalcs = reader.ReadBoolean();
            retEntity.Visible = reader.ReadBoolean();
            // Casting an int to an enum does no range check, so a value with no matching
            // SegmentGroupType member is kept as it stands.
            retEntity.GroupType = (SegmentGroupType)reader.ReadInt32();
            double LeakageReal = reader.ReadDouble();
            double LeakageImaginary = reader.ReadDouble();

            retEntity.LeakageCurrent = new Dravirix.Math.Complex(LeakageReal, LeakageImaginary);

            int numSegments = reader.ReadInt32();
            for (int i = 0; i < numSegments; i++)
            {
                Segment newSegment = DeserializeSegment(reader);
                retEntity.Segments.AddFinal(newSegment);
            }

            return retEntity;
        }

        private static Segment DeserializeSegment(BinaryReader reader)
        {
            // The ID is read in the object initializer before the coordinates, matching the
            // writer, which puts the Guid first.
            Segment retEntity = new Segment() { ID = new Guid(reader.ReadBytes(16)) };

            double numStartX = reader.ReadDouble();
            double numStartY = reader.ReadDouble();
            double numStartZ = reader.ReadDouble();

            retEntity.Start = new Point3(numStartX, numStartY, numStartZ);

            double numEndX = reader.ReadDouble();
            double numEndY = reader.ReadDouble();
            double numEndZ = reader.ReadDouble();
            retEntity.End = new Point3(numEndX, numEndY, numEndZ);

            double numLeakageReal = reader.ReadDouble();
            double numLeakageImaginary = reader.ReadDouble();
            // Complex here resolves to Dravirix.Math.Complex through the using directive, the same
            // type DeserializeSegmentGroup names in full.
            retEntity.LeakageCurrent = new Complex(numLeakageReal, numLeakageImaginary);

            double numVoltageReal = reader.ReadDouble();
            double numVoltageImaginary = reader.ReadDouble();

            retEntity.SegmentVoltage = new Complex(numVoltageReal, numVoltageImaginary);

            return retEntity;
        }

        private static SoilLayer DeserializeSoilLayer(BinaryReader reader)
        {
            SoilLayer retEntity = new SoilLayer();
            // Resistivity must be read before Depth. Both are plain doubles, so swapping the order
            // would not fail and would exchange the two values.
            retEntity.Resistivity = reader.ReadDouble();
            retEntity.Depth = reader.ReadDouble();
            return retEntity;
        }

        private static FaultLocation DeserializeFaultLocation(BinaryReader reader)
        {
            FaultLocation retEntity = new FaultLocation();

            double numX = reader.ReadDouble();
            double numY = reader.ReadDouble();
            double numZ = reader.ReadDouble();
            retEntity.Location = new Point3(numX, numY, numZ);

            double numReal = reader.ReadDouble();
            double numImaginary = reader.ReadDouble();
            retEntity.FaultCurrent = new Complex(numReal, numImaginary);

            // The calculated impedance is the last of the seven doubles; reading fewer would
            // misalign every later fault and the impedance count.
            double impedanceReal = reader.ReadDouble();
            double impedanceImaginary = reader.ReadDouble();
            retEntity.CalculatedImpedance = new Complex(impedanceReal, impedanceImaginary);

            return retEntity;
        }

        private static InputImpedance DeserializeInputImpedance(BinaryReader reader)
        {
            InputImpedance retEntity = new InputImpedance();

            // Read the Location
            double numX = reader.ReadDouble();
            double numY = reader.ReadDouble();
            double numZ = reader.ReadDouble();
            retEntity.Location = new Point3(numX, numY, numZ);

            // Read the Impedance
            double impedanceReal = reader.ReadDouble();
            double impedanceImaginary = reader.ReadDouble();
            retEntity.Impedance = new Complex(impedanceReal, impedanceImaginary);

            // Calculated current closes the 56-byte record, leaving the reader at the next
            // impedance or at the end of the grid data.
            double calculatedReal = reader.ReadDouble();
            double calculatedImaginary = reader.ReadDouble();
            retEntity.CalculatedCurrent = new Complex(calculatedReal, calculatedImaginary);

            return retEntity;
        }
    }
}
