using System;
using System.Drawing;
using System.Linq;
using FENRERA.Utilities;
using FENRERA.Entities;

namespace FENRERA_WinForms.Report
{
    /// <summary>
    /// Builds the two report images for a pole design: the soil embedment diagram and its legend.
    /// </summary>
    public class PoleDesignDrawing
    {
        /// <summary>
        /// Needs at least one soil layer, since the legend reads layer 0, and at most 20, the size
        /// of every per-layer array. Depth must be above zero because it divides the pixel scale.
        /// Resource paths are relative, so they resolve against the process's current directory.
        /// </summary>
        public static void CreateImages(Input input, Output validOutput, out byte[] mainImage, out byte[] legendImage)
        {
            //# hard code top 4 layers image links
            string orangeBackgroundImagepath = @"./Resources/SL_1_A.png";
            string greyBackgroundImagepath = @"./Resources/SL_2_A.png";
            string pinkBackgroundImagepath = @"./Resources/SL_3_A.png";
            string redBackgroundImagepath = @"./Resources/SL_4_A.png";

            //init backgroundImages
            Image[] backgroundImages = new Image[20];
            // Textures cycle every four layers, so layers 0, 4, 8 and so on look the same. The
            // legend reuses this array, so its swatches match the diagram.
            for (int i = 0; i < 20; i++)
            {
                switch (i % 4)
                {
                    case 0:
                        backgroundImages[i] = Image.FromFile(orangeBackgroundImagepath);
                        break;
                    case 1:
                        backgroundImages[i] = Image.FromFile(greyBackgroundImagepath);
                        break;
                    case 2:
                        backgroundImages[i] = Image.FromFile(pinkBackgroundImagepath);
                        break;
                    case 3:
                        backgroundImages[i] = Image.FromFile(redBackgroundImagepath);
                        break;
                }
            }

            double[] sectionHeight = new double[20]; // height of soil layer on the picture;
            double[] vertDownDistance = new double[20]; // distance from top of picutre to top of soil layer
            double[] drawnHeight = new double[20]; // the drawn height of the soil layers in the picture (equivalent to sectionHeight but cutoff at bottom of picture)
            double[] thickness = new double[20]; // thickness of layer, in meters
            double height = 350.0; // pixels
            double depth = validOutput.RequiredEmbedmentDepth; // meters
            // The full embedment depth always spans 207 px below the first layer's top at 97 px,
            // ending near y = 304. For example, a depth of 2.3 m gives 90 px per metre.
            double vertM = 207.0 / depth; // pixels per meter
            Bitmap image = new Bitmap(600, 351); // images are 600px , 350px
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.WhiteSmoke); // prefills background colour to greystring so that no whitenoise is present.

                for (int i = 0; i < input.ListSoilLayers.Count; i++)
                {
                    // The arrays are passed as vertDownDistance, then sectionHeight, but DrawLevel
                    // names those parameters the other way round. After the loop, this method's
                    // sectionHeight array holds each layer's top in pixels, which is what
                    // DrawBackground reads.
                    DrawLevel(input, graphics, i, ref vertDownDistance, ref sectionHeight, ref thickness, vertM, ref drawnHeight, height, backgroundImages);
                }

                // Bank of Background Images (PFT_E.png)
                DrawBackground(graphics, depth, validOutput, input, sectionHeight, thickness, height);

                mainImage = Utilities.ImageToByte(image);
            }

            DrawLegend(input, backgroundImages, validOutput, out legendImage);
        }
        private static void DrawBackground(Graphics graphics, double depth, Output output, Input input, double[] vertDownDistance, double[] thickness
            , double height)
        {
            Image backgroundImage = Image.FromFile(@"./Resources/PFT_E.png");

            graphics.DrawImage(backgroundImage, 0, 0, 600, 351);
            var font = new Font("Arial", 9);
            var brush = new SolidBrush(Color.Black);
            //value at bottom of pciture
            PointF point = new PointF(40, 190);
            // Math.Round rounds exact halves to even by default. Adding 0.001 makes 2.25 show as
            // 2.3 rather than 2.2.
            depth = Math.Round(depth + 0.001, 1);
            graphics.DrawString(depth.ToString() + "m", font, brush, point);
            point = new PointF(280, 325);
            graphics.DrawString(output.MinAugerSize.ToString() + "mm", font, brush, point);
            for (int i = 0; i < input.ListSoilLayers.Count; i++)
            {
                bool lastLayer = false;
                if (i == input.ListSoilLayers.Count - 1)
                {
                    lastLayer = true;
                }
                // Layers are drawn in order. Each call measures the gap back to the previous
                // layer's top.
                DrawBackgroundLevel(graphics, i, vertDownDistance, thickness, lastLayer, height);
            }
        }
        private static void DrawBackgroundLevel(Graphics graphics, int level, double[] vertDownDistance, double[] thickness, bool lastLayer, double height)
        {
            // only draws arrows on the right side which shows the height of each soil layer
            // if the layer is the deepest layer, and the layer starts too close to the bottom of the picture it wont draw the arrows.
            Pen grayPen = new Pen(Color.Gray);
            var font = new Font("Arial", 9);
            var brush = new SolidBrush(Color.Black);

            // The first layer has no layer above it, so it gets no divider or upper arrow.
            if (level > 0)
            {
                // last drawn layer's bottom is not too close to top of current layer                    
                Point points1 = new Point(511, (int)vertDownDistance[level]);
                Point points2 = new Point(588, (int)vertDownDistance[level]);
                graphics.DrawLine(grayPen, points1, points2);

                // The arrow and label need at least 11 px between the previous top and this top,
                // each inset by 1 px. In a smaller gap only the divider line is drawn.
                if (vertDownDistance[level] - 1 - (vertDownDistance[level - 1] + 1) >= 11)
                {
                    grayPen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    grayPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    points1 = new Point(523, (int)vertDownDistance[level - 1] + 1);
                    points2 = new Point(523, (int)vertDownDistance[level] - 1);
                    graphics.DrawLine(grayPen, points1, points2);

                    // The label sits at the gap's midpoint minus 6 px. For example, tops at 97 and
                    // 187 put it at y = 136.
                    var drawPoint = new Point(540, (int)((vertDownDistance[level - 1] + vertDownDistance[level]) / 2 + 4) - 10);
                    // The thickness label belongs to the layer above this divider.
                    graphics.DrawString(thickness[level - 1].ToString() + "m", font, brush, drawPoint);
                }

            }
            // The deepest layer has no lower boundary, so its arrow runs to the picture's bottom
            // edge with a head only at the top. The label still shows the layer's full thickness
            // even when the band is cut off.
            if (lastLayer && ((height) - (vertDownDistance[level] + 1)) >= 11)
            {
                grayPen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                grayPen.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;

                Point points1 = new Point(523, (int)vertDownDistance[level] + 1);
                Point points2 = new Point(523, (int)(height));
                graphics.DrawLine(grayPen, points1, points2);


                var drawPoint = new Point(540, (int)((vertDownDistance[level] + height) / 2 + 4) - 10);
                graphics.DrawString(thickness[level].ToString() + "m", font, brush, drawPoint);
            }
        }

        /// create the legend image containing top 4 layers
        private static void DrawLegend(Input input, Image[] images, Output output, out byte[] legendImage)
        {
            Bitmap image2 = new Bitmap(345, 351); 
            using (Graphics graphics = Graphics.FromImage(image2))
            {
                graphics.Clear(Color.White); // prefills background colour so that no whitenoise is present.           

                Font font = new Font("Arial", 14, FontStyle.Bold);
                SolidBrush brushText = new SolidBrush(Color.Black);
                PointF point = new PointF(75, 40);
                graphics.DrawString("Legend (top 4 layers)", font, brushText, point);

                TextureBrush texture1 = new TextureBrush(images[0]);

                Pen grayPen = new Pen(Color.Gray);

                graphics.FillRectangle(texture1, new Rectangle(15, 96, 81, 35));
                graphics.DrawRectangle(grayPen, new Rectangle(15, 96, 81, 35)); //create a small grey outline for image. This will clean up crappy background image borders.

                // The first row is always drawn, so this reads layer 0 with no count check.
                string text = input.ListSoilLayers[0].SoilStrength.Name + " " + input.ListSoilLayers[0].SoilStrength.SoilTypePrimary.Name;

                point = new PointF(115, 107);
                font = new Font("Arial", 10);
                graphics.DrawString(text, font, brushText, point);

                // draw top 4 layers or all layers if less than 4
                for (int i = 1; i < Math.Min(input.ListSoilLayers.Count, 4); i++)
                {

                    int x = 0, y = 0, width = 0, height = 0;
                    // Rows are 50 px apart. Text sits 11 px below each box top so it lines up with
                    // the swatch.
                    switch (i)
                    {
                        case 1:
                            x = 15; 
                            y = 146; 
                            width = 81; 
                            height = 35; 
                            point = new PointF(115, 157);
                            break;
                        case 2:
                            x = 15; 
                            y = 196; 
                            width = 81; 
                            height = 35; 
                            point = new PointF(115, 207);
                            break;
                        case 3:
                            x = 15; 
                            y = 246; 
                            width = 81; 
                            height = 35; 
                            point = new PointF(115, 257);
                            break;
                    }

                    // images[i] is the same texture the main diagram used for layer i.
                    TextureBrush texture = new TextureBrush(images[i]);
                    graphics.FillRectangle(texture, new Rectangle(x, y, width, height));
                    graphics.DrawRectangle(grayPen, new Rectangle(x, y, width, height)); //create a small grey outline for image. This will clean up crappy background image borders.

                    text = input.ListSoilLayers[i].SoilStrength.Name + " " + input.ListSoilLayers[i].SoilStrength.SoilTypePrimary.Name;
                    graphics.DrawString(text, font, brushText, point);
                }  // for loop

                // Backfill
                TextureBrush backfillImage = new TextureBrush(Image.FromFile(@"./Resources/BF.png"));
                graphics.FillRectangle(backfillImage, new Rectangle(15, 296,81, 35));
                graphics.DrawRectangle(grayPen, new Rectangle(15, 296, 81, 35));

                // When no backfill volume is available, the text shows only "m³". "0.##" keeps at
                // most two decimals, so 1.236 shows as 1.24 and 2 shows as 2.
                text = "Backfill Volume = " + (output.BackfillVolume().HasValue ? output.BackfillVolume().Value.ToString("0.##") : "") + "m³";
                point = new PointF(115, 307);
                graphics.DrawString(text, font, brushText, point);

                legendImage = Utilities.ImageToByte(image2);
            }
        }

        /// <summary>
        /// reformats image appropiately PLUS the labels and arrows that are specific for each layer
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="level">layer of soil being worked on</param>
        /// <param name="sectionHeight">the vertical distance of each soil solumn in pixels</param>
        /// <param name="vertDownDistance">main variable that determines the vertical down distance of the start of layer on image. Value here is in pixels</param>
        /// <param name="thickness">thickness of each layer in m (layer deeth minus prior layer depth. eg 2.2m - 1m = 1.2m layer thickness</param>
        /// <param name="vertM">number pixels to convert to metres </param>
        /// <param name="drawnHeight">the drawn height of layer.</param>
        private static void DrawLevel(Input input, Graphics graphics, int level, ref double[] sectionHeight, ref double[] vertDownDistance, ref double[] thickness, double vertM
            , ref double[] drawnHeight, double height, Image[] backgroundImages)
        {
            // the code determines where on picture the level starts based of its calulated top depth
            double above_depth = 0;
            double currentDepth = 0;
            if (input.ListSoilLayers[level] != null)
            {
                // top depth of layer, 
                // = vertical down distance of  above layer + height of above layers column 
                if (level > 0)
                {
                    above_depth = sectionHeight[level - 1];
                    currentDepth = input.ListSoilLayers[level - 1].BaseDepth;
                    // A layer's top is the previous top plus the previous full section height, not
                    // the clipped height. Tops can therefore fall below the picture.
                    vertDownDistance[level] = vertDownDistance[level - 1] + above_depth;
                }
                // if the first layer 
                // = 97 pixels from the top (97 pixels is a standard number i choose out of luck, as it is close to the top of the picture)
                else
                {
                    vertDownDistance[0] = 97; // 97 pixels from top of graph is the top of the 1 layer                 
                    currentDepth = 0;
                }

                // calculated thickness of layer
                thickness[level] = input.ListSoilLayers[level].BaseDepth - currentDepth;
                // calculated height of section in pixels (px)
                sectionHeight[level] = thickness[level] * vertM;
                // the height actually drawn i picutre (will differ if section goes below end of picture)
                drawnHeight[level] = sectionHeight[level];
                // if the height of the layer than put the final height as the size of the picture (height - verticalDownDistance)
                if (vertDownDistance[level] + sectionHeight[level] > height)
                {
                    // This clips to the picture's bottom. For example, a top at 300 px with a 90
                    // px section gives a drawn height of 50 px.
                    drawnHeight[level] = height - vertDownDistance[level];
                }

                //set texture
                TextureBrush texture = new TextureBrush(backgroundImages[level]);
                Pen grayPen = new Pen(Color.Gray);

                // draw image and grey rectangle border
                graphics.FillRectangle(texture, new Rectangle(0, (int)vertDownDistance[level], (int)600, (int)sectionHeight[level]));
                graphics.DrawRectangle(grayPen, new Rectangle(0, (int)vertDownDistance[level], (int)600, (int)sectionHeight[level]));

            }
        }
    }
}
