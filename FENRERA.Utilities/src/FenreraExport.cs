using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using FENRERA.DataContexts;
using FENRERA.Entities;

namespace FENRERA.Utilities
{
    /// <summary>
    /// Writes a project's pole inputs as the V2 batch CSV that BatchImportParserV2 reads back: the
    /// header line, the column titles, one row per input, and a continuation row (pole type left
    /// empty) for each further user soil layer of an input that uses user soil.
    /// </summary>
    public class FenreraExport
    {
        private Project myProject;

        /// <summary>
        /// The inputs are loaded from the database when exporting, so the project need not carry them.
        /// </summary>
        public FenreraExport(Project project)
        {
            myProject = project;
        }

        /// <summary>
        /// Returns the CSV text, or null when the project has no inputs or the export fails.
        /// </summary>
        public string DoExport()
        {
            try
            {
                using (var db = new FENRERA_DB())
                {
                    var inputs = db.Inputs
                        .Include(i => i.PoleType)
                        .Include(i => i.Pole)
                        .Include(i => i.BackfillType)
                        .Include(i => i.Criticality)
                        .Include(i => i.SoilData)
                        .Include(i => i.SoilOccurrence)
                        .Include(i => i.UserSoilLayers)
                        .Include(i => i.Outputs.Select(o => o.RequiredPole))
                        .Where(i => i.ProjectID == myProject.Id)
                        .OrderBy(i => i.Id)
                        .ToList();
                    if (inputs.Count == 0)
                        return null;

                    var sb = new StringBuilder();
                    sb.AppendLine("FENRERA Pole Fields,V2");
                    sb.AppendLine("Project,Name,Pole Type,Min Pole Size,Min GL to Top,Water Table Depth,Ground Slope,Backfill Type,Security Level,Check Ultimate,Soil Code,Soil Occurrence,Use User Soil,Layer Num,Thickness,Soil Type,Soil Strength,Easting,Northing,Required Pole,Embedment Depth,Min Auger Size");
                    foreach (var input in inputs)
                    {
                        string easting = "", northing = "";
                        double e, n;
                        if (input.Latitude != null && input.Longtitude != null && Utilities.ConvertCoordinates_LatLongToUTM(input.Latitude.Value, input.Longtitude.Value, out e, out n))
                        {
                            easting = e.ToString("R");
                            northing = n.ToString("R");
                        }
                        var layers = (input.UseUserSoil && input.UserSoilLayers != null) ? input.UserSoilLayers.OrderBy(l => l.LayerNum).ToList() : new List<UserSoilLayer>();
                        // ValidOutput compares the stored key code, which for user soil is built from the layers.
                        SoilSymbolOccurrence sso;
                        input.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(input, db, out sso);
                        var output = input.ValidOutput();
                        var row = new List<string>
                        {
                            myProject.Name, input.PoleName,
                            input.PoleType?.Name, input.Pole?.Designation,
                            input.MinDistanceGroundlineToTop.ToString("R"),
                            input.DepthToWaterTable?.ToString("R"),
                            input.GroundSlope.ToString("R"),
                            input.BackfillType?.Name, input.Criticality?.Name,
                            input.CheckUltimate.ToString(),
                            input.SoilData?.Name, input.SoilOccurrence?.Name,
                            input.UseUserSoil.ToString()
                        };
                        row.AddRange(LayerCells(layers.FirstOrDefault()));
                        row.Add(easting);
                        row.Add(northing);
                        row.Add(output?.RequiredPole?.Designation);
                        row.Add(output?.RequiredEmbedmentDepth.ToString("R"));
                        row.Add(output?.MinAugerSize.ToString());
                        AppendRow(sb, row);

                        foreach (var layer in layers.Skip(1))
                        {
                            var continuation = new List<string> { myProject.Name, input.PoleName, "", "", "", "", "", "", "", "", "", "", "" };
                            continuation.AddRange(LayerCells(layer));
                            continuation.AddRange(new[] { "", "", "", "", "" });
                            AppendRow(sb, continuation);
                        }
                    }
                    return sb.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The four user soil columns: layer number, thickness (m), soil type id and soil strength id.
        /// </summary>
        private static string[] LayerCells(UserSoilLayer layer)
        {
            if (layer == null)
                return new[] { "", "", "", "" };
            return new[] { layer.LayerNum.ToString(), layer.ThicknessM.ToString("R"), layer.SoilTypePrimaryID?.ToString(), layer.SoilStrengthCodeID?.ToString() };
        }

        /// <summary>
        /// Appends one CSV line, quoting cells that hold a comma or a quote.
        /// </summary>
        private static void AppendRow(StringBuilder sb, List<string> cells)
        {
            sb.AppendLine(string.Join(",", cells.Select(c =>
            {
                c = c ?? "";
                return (c.Contains(",") || c.Contains("\"")) ? "\"" + c.Replace("\"", "\"\"") + "\"" : c;
            })));
        }
    }
}
