/*
 * Builds the data for a project's report by loading each input of the project with its related
 * records and outputs, filling derived fields on each input, and wrapping it in a ReportDataEntry.
 * CreateReportData queries the same context again inside the loop, so db has to stay usable until
 * it returns. Inputs with a valid output also get rendered drawings, while the rest still get an
 * entry carrying their soil layers.
 */
namespace FENRERA_WinForms.Report
{
    using System.Collections.Generic;
    using FENRERA;
    using FENRERA.DataContexts;
    using FENRERA.Entities;
    using FENRERA.Utilities;
    using System.Data.Entity;
    using System.Linq;

    public class ReportData
    {
        public ReportData()
        {
            ReportDataEntries = new List<ReportDataEntry>();
        }

        public List<ReportDataEntry> ReportDataEntries { get; set; }
        public Project Project { get; set; }

        public static ReportData CreateReportData(FENRERA_DB db, Project project)
        {
            ReportData r = new ReportData();
            r.Project = project;

            // The Includes load the pole, types, soil data, criticality and outputs, along with
            // each output's required pole and governing limit, in one query; ToList runs it up
            // front so the loop can issue its own queries on db.
            IEnumerable<Input> inputs = db.Inputs
                .Include(i => i.Pole)
                .Include(i => i.PoleType)
                .Include(i => i.BackfillType)
                .Include(i => i.SoilData)
                .Include(i => i.SoilOccurrence)
                .Include(i => i.Criticality)
                .Include(i => i.Outputs)
                .Include(i => i.Outputs.Select(o => o.RequiredPole))
                .Include(i => i.Outputs.Select(o => o.GoverningLimit))
                .Where(i => i.ProjectID == project.Id)
                .OrderBy(i => i.Id)
                .ToList();

            // Input/Output data in reportDataEntires - one entry for every input
            // regardless of whether it has a valid output
            foreach (Input input in inputs)
            {
                // Easting and Northing are set only when both coordinates are present and the
                // conversion reports success; otherwise they keep their existing values.
                if (input.Latitude != null && input.Longtitude != null)
                {
                    double easting, northing;
                    if (Utilities.ConvertCoordinates_LatLongToUTM((double)input.Latitude, (double)input.Longtitude, out easting, out northing))
                    {
                        input.Easting = (double)easting;
                        input.Northing = (double)northing;
                    }
                }

                // Data for SoilLayerArray used in report viewer
                SoilSymbolOccurrence soilSymbolOccurrence;
                // The layers are stored on the input and copied into the entry's array further
                // down; the returned symbol occurrence is not used here.
                input.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(input, db, out soilSymbolOccurrence, default(double?));

                // Takes the first standard construction matching both pole type and backfill type;
                // when none matches, FootingDetail is left as it was.
                StandardConstruction standardConstruction = db.StandardConstructions.Where(s => s.PoleTypeID == input.PoleTypeID && s.BackfillTypeID == input.BackfillTypeID).FirstOrDefault();
                if (standardConstruction != null)
                    input.FootingDetail = standardConstruction.FootingDetail;

                Output output = input.ValidOutput();
                if (output != null)
                {
                    // Stamps the output with the user name from the application settings before it
                    // is reported.
                    output.UserName = Properties.Settings.Default.UserName;

                    byte[] imageMain, imageLegend;
                    // Renders the main drawing and its legend as byte arrays returned through the
                    // out parameters.
                    PoleDesignDrawing.CreateImages(input, output, out imageMain, out imageLegend);
                    ReportDataEntry reportDataEntry = new ReportDataEntry
                    {
                        Input = input,
                        Output = output,
                        SoilLayerArray = input.ListSoilLayers.ToArray(),
                        ImageMain = imageMain,
                        ImageLegend = imageLegend
                    };
                    r.ReportDataEntries.Add(reportDataEntry);
                }
                else // still want the data to show in report viewer - reports use SoilLayer array even without output
                {
                    // Output, ImageMain and ImageLegend stay null in this entry.
                    ReportDataEntry reportDataEntry = new ReportDataEntry
                    {
                        Input = input,
                        SoilLayerArray = input.ListSoilLayers.ToArray(),
                        
                    };
                    r.ReportDataEntries.Add(reportDataEntry);
                }
            }
            return r;
        }
    }
}
