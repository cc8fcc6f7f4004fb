/*
 * Holds one report row: an input, its output (which may be null), its soil layers and two rendered
 * images.
 */
namespace FENRERA_WinForms.Report
{
    using FENRERA.Entities;

    public class ReportDataEntry
    {
        public Input Input { get; set; }

        public Output Output { get; set; }

        /// <summary>
        /// The 20 empty slots are replaced when CreateReportData assigns the input's layers.
        /// </summary>
        public SoilLayer[] SoilLayerArray { get; set; } = new SoilLayer[20];

        public byte[] ImageMain { get; set; }

        public byte[] ImageLegend { get; set; }
    }
}
