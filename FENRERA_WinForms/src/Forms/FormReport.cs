/*
 * Draws the report pages as bitmaps in a point-based coordinate space and uses them for both the
 * on-screen preview and the PDF. RenderPages makes one A4 bitmap per entry at a chosen resolution,
 * calling DrawHeader and then DrawEntry. DrawEntry lays out the input pairs, results, limit table,
 * soil layer table and the two images from top to bottom, each step taking the y returned by the
 * one before. The preview renders at 96 dpi into picture boxes. The PDF renders at 150 dpi and
 * stretches each bitmap over a full PDF page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FENRERA.Entities;
using FENRERA_WinForms.Report;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace FENRERA_WinForms.Forms
{
    /// <summary>
    /// The project report: a header with the project, then one A4 page per pole input holding its
    /// input fields, its results and backfill volume when it has a valid output, its soil layers
    /// and the two drawings. The same pages are shown on screen and written as a PDF.
    /// </summary>
    public partial class FormReport : Form
    {
        /// <summary>
        /// All layout values are in points; 595 by 842 is A4, and the 40 point margins leave 515
        /// points of usable width.
        /// </summary>
        private const float PAGE_WIDTH = 595f;   // A4 in points
        private const float PAGE_HEIGHT = 842f;
        private const float MARGIN = 40f;
        /// <summary>
        /// Height of every text line and table row; all vertical stepping is done in multiples of
        /// it.
        /// </summary>
        private const float ROW = 12f;

        private ReportData myData;

        public FormReport(ReportData data)
        {
            InitializeComponent();
            myData = data;
            // Text also becomes the PDF title, so it is set here before any rendering.
            Text = "Report - " + data.Project.Name;
        }

        /// <summary>
        /// Writes the report as a PDF to the path, without showing the form.
        /// </summary>
        public void RenderReportAsPdf(string path)
        {
            using (var document = new PdfDocument())
            {
                document.Info.Title = Text;
                // At 150 dpi each page bitmap is 1239 by 1754 pixels (595/72*150 and 842/72*150,
                // truncated).
                foreach (var page in RenderPages(150f))
                {
                    // Each bitmap is disposed once it has been copied into the PDF, since these
                    // pages are not shown anywhere.
                    using (page)
                    using (var stream = new MemoryStream())
                    {
                        page.Save(stream, ImageFormat.Png);
                        // Rewound after the save; otherwise reading would start at the end of the
                        // PNG.
                        stream.Position = 0;
                        PdfPage pdfPage = document.AddPage();
                        pdfPage.Width = XUnit.FromPoint(PAGE_WIDTH);
                        pdfPage.Height = XUnit.FromPoint(PAGE_HEIGHT);
                        using (var graphics = XGraphics.FromPdfPage(pdfPage))
                        using (var image = XImage.FromStream(stream))
                        {
                            // The image is stretched over the whole page in points, so the 150 dpi
                            // pixels map back onto the same A4 layout that is drawn on screen.
                            graphics.DrawImage(image, 0, 0, PAGE_WIDTH, PAGE_HEIGHT);
                        }
                    }
                }
                document.Save(path);
            }
        }

        private void FormReport_Load(object sender, EventArgs e)
        {
            int top = 10;
            // At 96 dpi a page is 793 by 1122 pixels. Pages stack down the panel with 10 pixel
            // gaps, so the second page starts at 10 + 1122 + 10 = 1142.
            foreach (var page in RenderPages(96f))
            {
                var pictureBox = new PictureBox();
                // Not disposed here, because the picture box keeps drawing from this bitmap while
                // the form is open.
                pictureBox.Image = page;
                pictureBox.Size = page.Size;
                pictureBox.Location = new Point(10, top);
                pictureBox.BorderStyle = BorderStyle.FixedSingle;
                panelPages.Controls.Add(pictureBox);
                top += page.Height + 10;
            }
        }

        private void buttonSavePdf_Click(object sender, EventArgs e)
        {
            using (var saveDialog = new SaveFileDialog())
            {
                saveDialog.DefaultExt = "pdf";
                saveDialog.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
                saveDialog.FileName = "FENRERA Report - " + myData.Project.Name + ".pdf";
                // An empty setting leaves the dialog's own starting folder in place.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.DefaultExportLocation))
                    saveDialog.InitialDirectory = Properties.Settings.Default.DefaultExportLocation;
                if (saveDialog.ShowDialog(this) == DialogResult.OK)
                    RenderReportAsPdf(saveDialog.FileName);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Draws every page at the given resolution; a project without inputs gives one page with
        /// the header only.
        /// </summary>
        private List<Bitmap> RenderPages(float dpi)
        {
            var pages = new List<Bitmap>();
            // There is always at least one page: with no entries the loop still runs once, and the
            // else branch prints a notice under the header.
            int pageCount = Math.Max(1, myData.ReportDataEntries.Count);
            for (int i = 0; i < pageCount; i++)
            {
                // Pixel size is points scaled by dpi/72, truncated to whole pixels.
                var bitmap = new Bitmap((int)(PAGE_WIDTH / 72f * dpi), (int)(PAGE_HEIGHT / 72f * dpi));
                bitmap.SetResolution(dpi, dpi);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // Drawing is in points: one world unit is 1/72 inch at any resolution.
                    graphics.PageUnit = GraphicsUnit.Pixel;
                    graphics.ScaleTransform(dpi / 72f, dpi / 72f);
                    graphics.Clear(Color.White);
                    graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    // Page numbers are 1-based, so index 0 of 3 prints as Page 1 of 3.
                    float y = DrawHeader(graphics, i + 1, pageCount);
                    if (i < myData.ReportDataEntries.Count)
                        DrawEntry(graphics, myData.ReportDataEntries[i], y);
                    else
                        graphics.DrawString("No pole inputs in this project.", PointFont(9, FontStyle.Regular), Brushes.Black, MARGIN, y);
                }
                pages.Add(bitmap);
            }
            return pages;
        }

        private float DrawHeader(Graphics graphics, int pageNumber, int pageCount)
        {
            graphics.DrawString("FENRERA Pole Embedment Report", PointFont(14, FontStyle.Bold), Brushes.Black, MARGIN, MARGIN);
            var font = PointFont(9, FontStyle.Regular);
            string project = "Project: " + myData.Project.Name;
            if (myData.Project.DateCreated.HasValue)
                project += "    Created: " + myData.Project.DateCreated.Value.ToShortDateString();
            graphics.DrawString(project, font, Brushes.Black, MARGIN, MARGIN + 22);
            string page = "Page " + pageNumber + " of " + pageCount;
            // Right-aligned by measuring the text: it starts at 555 minus its own width, so it
            // ends at the right margin.
            graphics.DrawString(page, font, Brushes.Black, PAGE_WIDTH - MARGIN - graphics.MeasureString(page, font).Width, MARGIN + 22);
            graphics.DrawLine(Pens.Gray, MARGIN, MARGIN + 38, PAGE_WIDTH - MARGIN, MARGIN + 38);
            // The rule sits at 78, and content starts 8 points below it at 86.
            return MARGIN + 46;
        }

        private void DrawEntry(Graphics graphics, ReportDataEntry entry, float y)
        {
            Input input = entry.Input;
            Output output = entry.Output;
            var bold = PointFont(11, FontStyle.Bold);
            var font = PointFont(8, FontStyle.Regular);
            var fontBold = PointFont(8, FontStyle.Bold);

            graphics.DrawString("Pole: " + input.PoleName, bold, Brushes.Black, MARGIN, y);
            y += 20;

            // Null navigation values give null cells, which DrawPairs prints as blanks.
            var inputRows = new List<string[]>
            {
                new[] { "Pole Type", input.PoleType?.Name },
                new[] { "Min Pole Size", input.Pole?.Designation },
                new[] { "Min GL to Top (m)", input.MinDistanceGroundlineToTop.ToString() },
                new[] { "Water Table Depth (m)", input.DepthToWaterTable.HasValue ? input.DepthToWaterTable.Value.ToString() : "None" },
                new[] { "Ground Slope", input.GroundSlope.ToString() },
                new[] { "Backfill Type", input.BackfillType?.Name },
                new[] { "Security Level", input.Criticality?.Name },
                new[] { "Check Ultimate", input.CheckUltimate ? "Yes" : "No" },
                new[] { "Soil Code", input.SoilData?.Name },
                new[] { "Soil Occurrence", input.SoilOccurrence?.Name },
                new[] { "User Defined Soil", input.UseUserSoil ? "Yes" : "No" },
                new[] { "Easting", input.Easting.HasValue ? input.Easting.Value.ToString("0.##") : "" },
                new[] { "Northing", input.Northing.HasValue ? input.Northing.Value.ToString("0.##") : "" },
                new[] { "Footing Detail", input.FootingDetail }
            };
            float left = MARGIN;
            // Results go in the right half, starting at x 297.5.
            float middle = PAGE_WIDTH / 2f;
            graphics.DrawString("Input", fontBold, Brushes.Black, left, y);
            graphics.DrawString("Results", fontBold, Brushes.Black, middle, y);
            // The column headings take one row plus 2 points, and both columns start their rows at
            // this same y.
            float rowsTop = y + ROW + 2;
            DrawPairs(graphics, inputRows, left, rowsTop, font);

            if (output == null)
            {
                graphics.DrawString("Not calculated: no valid result for the current input.", font, Brushes.Black, middle, rowsTop);
            }
            else
            {
                double? volume = output.BackfillVolume();
                // The 0.001 added to embedment depth before rounding to one decimal tips values
                // just under a half-tenth upward: 1.4495 becomes 1.4505 and prints 1.5, not 1.4. A
                // missing bending moment prints 0, and a null volume prints blank.
                var resultRows = new List<string[]>
                {
                    new[] { "Required Pole", output.RequiredPole != null ? output.RequiredPole.Designation : "No Valid Pole" },
                    new[] { "Embedment Depth (m)", (output.RequiredEmbedmentDepth + 0.001).ToString("0.0") },
                    new[] { "Min Auger Size (mm)", output.MinAugerSize.ToString() },
                    new[] { "Bending Moment", (output.BendingMoment ?? 0).ToString("0.##") },
                    new[] { "Governing Limit", output.GoverningLimit?.Name },
                    new[] { "Backfill Volume (m³)", volume.HasValue ? volume.Value.ToString("0.##") : "" },
                    new[] { "Calculator Version", output.CalculatorVersion.ToString() },
                    new[] { "Calculation Date", output.CalculationsDate.ToShortDateString() },
                    new[] { "Calculated By", output.UserName }
                };
                // Six points separate the result pairs from the limit table below them.
                float resultsBottom = DrawPairs(graphics, resultRows, middle, rowsTop, font) + 6;
                var limitRows = new List<string[]>
                {
                    new[] { "", "Perm", "Limit", "Serv", "Limit", "Ult", "Limit" },
                    new[] { "Rotation (°)", Format(output.Perm_GL_RotationResult), Format(output.Perm_GL_RotationLimit), Format(output.Serv_GL_RotationResult), Format(output.Serv_GL_RotationLimit), Format(output.Ultimate_GL_RotationResult), Format(output.Ultimate_GL_RotationLimit) },
                    new[] { "Deflection (m)", Format(output.Perm_GL_DeflectionResult), Format(output.Perm_GL_DeflectionLimit), Format(output.Serv_GL_DeflectionResult), Format(output.Serv_GL_DeflectionLimit), Format(output.Ultimate_GL_DeflectionResult), Format(output.Ultimate_GL_DeflectionLimit) }
                };
                // Seven columns of 56 + 6 × 33 = 254 points, starting at x 297.5, end at 551.5,
                // inside the 555 right margin. The results and this table take 9 × 12 + 6 + 3 × 12
                // = 150 points, less than the input column's 168, so only the input rows decide
                // where the soil section starts.
                DrawTable(graphics, limitRows, new float[] { 56, 33, 33, 33, 33, 33, 33 }, middle, resultsBottom, font, fontBold);
            }
            // Fourteen input rows of 12 points plus 10 put the soil section 178 points below
            // rowsTop, whatever the results column holds.
            y = rowsTop + inputRows.Count * ROW + 10;

            graphics.DrawString("Soil Layers", fontBold, Brushes.Black, MARGIN, y);
            y += ROW + 2;
            var layerRows = new List<string[]>
            {
                new[] { "Layer", "Thickness (m)", "Base Depth (m)", "Soil Type", "Strength", "Cohesion (kPa)", "Friction Angle (°)", "Density (kN/m3)" }
            };
            // Null slots in the layer array are skipped, so the table holds only real layers.
            foreach (SoilLayer layer in entry.SoilLayerArray)
            {
                if (layer == null)
                    continue;
                // The same cells as the main window's soil layer list.
                layerRows.Add(FormMain.CreateSoilListViewItem(layer).SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray());
            }
            // Every row needs at least eight cells, or the cell index in DrawTable throws; these
            // widths add up to the full 515 points between the margins.
            y = DrawTable(graphics, layerRows, new float[] { 35, 60, 65, 80, 80, 60, 70, 65 }, MARGIN, y, font, fontBold) + 10;

            // Both images are needed; if either one is missing, no drawing is placed.
            if (entry.ImageMain != null && entry.ImageLegend != null)
            {
                using (Image main = Image.FromStream(new MemoryStream(entry.ImageMain)))
                using (Image legend = Image.FromStream(new MemoryStream(entry.ImageLegend)))
                {
                    // One factor fits both images side by side into 515 points. An 800 and a 230
                    // pixel wide pair give 515 / 1030 = 0.5, so the main image is 400 wide and the
                    // legend starts at x 440.
                    float scale = (PAGE_WIDTH - 2 * MARGIN) / (main.Width + legend.Width);
                    graphics.DrawImage(main, MARGIN, y, main.Width * scale, main.Height * scale);
                    graphics.DrawImage(legend, MARGIN + main.Width * scale, y, legend.Width * scale, legend.Height * scale);
                }
            }
        }

        /// <summary>
        /// A font sized in world units, which the page transform turns into points.
        /// </summary>
        private static Font PointFont(float size, FontStyle style)
        {
            // With the pixel page unit and the dpi/72 transform, a size of 9 becomes 9 × 150 / 72
            // = 18.75 pixels at 150 dpi, which is 9 points on paper.
            return new Font("Arial", size, style, GraphicsUnit.Pixel);
        }

        private static string Format(double? value)
        {
            // Prints up to three decimals with trailing zeros dropped: 0.5 prints 0.5 and 1.23456
            // prints 1.235; null prints blank.
            return value.HasValue ? value.Value.ToString("0.###") : "";
        }

        /// <summary>
        /// Draws label/value rows and returns the y below them.
        /// </summary>
        private static float DrawPairs(Graphics graphics, List<string[]> rows, float x, float y, Font font)
        {
            foreach (var row in rows)
            {
                graphics.DrawString(row[0], font, Brushes.DimGray, x, y);
                // Values sit 110 points to the right of their labels, and a null value is drawn as
                // an empty string.
                graphics.DrawString(row[1] ?? "", font, Brushes.Black, x + 110, y);
                y += ROW;
            }
            return y;
        }

        /// <summary>
        /// Draws a grid whose first row is the heading, and returns the y below it.
        /// </summary>
        private static float DrawTable(Graphics graphics, List<string[]> rows, float[] widths, float x, float y, Font font, Font fontBold)
        {
            // Row 0 is drawn bold. Every row is drawn with widths.Length cells, so a shorter row
            // throws.
            for (int r = 0; r < rows.Count; r++)
            {
                float cellX = x;
                for (int c = 0; c < widths.Length; c++)
                {
                    var cell = new RectangleF(cellX, y, widths[c], ROW);
                    graphics.DrawRectangle(Pens.LightGray, cell.X, cell.Y, cell.Width, cell.Height);
                    // Text is laid out inside the cell, inset 1 point from its left edge, and is
                    // kept within the cell's bounds.
                    graphics.DrawString(rows[r][c] ?? "", r == 0 ? fontBold : font, Brushes.Black, new RectangleF(cell.X + 1, cell.Y, cell.Width - 1, cell.Height));
                    cellX += widths[c];
                }
                y += ROW;
            }
            return y;
        }
    }
}
