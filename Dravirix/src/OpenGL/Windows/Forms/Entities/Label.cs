/*
 * Draws a rectangular label in an OpenGL scene: an optional filled box, a text block that wraps
 * and clips to the box, and an optional solid, dotted or dashed outline. The box can be placed by
 * a centre point and size, sized from its text, or fitted to four corner points; for corners, the
 * constructor or SetLocation derives a rotation that lays the rectangle flat and then stores its
 * width and depth. Changes to the font or text only set flags. DoDraw then builds glyph display
 * lists and metrics through GDI and WGL, measures the text from those metrics, and prints it. That
 * order matters because measuring reads the gmf metrics and printing reads the measured heights.
 */
using System;
using Dravirix.Windows.GDI;
using Dravirix.Math;
using System.Drawing;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    /// <summary>
    /// Represents a label in a GLControl
    /// </summary>
    public class Label : Entity
    {
        #region Member Vairables

        private string myText;
        /// <summary>
        /// Centre of the label. DoDraw translates to this point before drawing the box centred on
        /// the origin, and the corner properties offset from it by half the width and depth.
        /// </summary>
        private Vector3 myLocation;
        /// <summary>
        /// Full extent along the label's x axis. While AutoSize is on, every draw overwrites it
        /// with the measured text width, so values set here last only until the next draw.
        /// </summary>
        private double myWidth;
        /// <summary>
        /// Full extent along the label's y axis, which is the text's vertical direction. While
        /// AutoSize is on, every draw overwrites it with the measured text height.
        /// </summary>
        private double myDepth;

        /// <summary>
        /// Identity unless the label was fitted to four corners. In that case it rotates the flat,
        /// axis-aligned box about the centre computed at that time so that it lies on the given
        /// rectangle.
        /// </summary>
        private Matrix4 myLocalRotationMatrix;


        private bool myAlwaysFaceCameraFlag;

        private Font myFont;
        /// <summary>
        /// First of the 256 display lists built by BuildFont; character code c is drawn by calling
        /// list myFontBaseList + c.
        /// </summary>
        private uint myFontBaseList;
        /// <summary>
        /// Set whenever the font changes; DoDraw rebuilds the glyph lists and the gmf metrics
        /// before anything reads them.
        /// </summary>
        private bool myFontNeedsUpdating;

        /// <summary>
        /// Set whenever text, font or corner placement changes; DoDraw recomputes the text
        /// measurements from gmf before sizing or printing.
        /// </summary>
        private bool myTextDimensionsNeedUpdating;

        private Color myLineColour;
        private Color myFillColor;
        private Color myTextColour;

        /// <summary>
        /// Tested as bit flags for Fill and Line; a value of 0 makes DoDraw return without drawing
        /// anything.
        /// </summary>
        private DrawStyle myDrawStyle;
        private LineStyle myLineStyle;
        private float myLineWidth;


        /// <summary>
        /// When true, DoDraw copies the measured text width and height into myWidth and myDepth on
        /// every draw.
        /// </summary>
        private bool myAutoSizeFlag;


        #endregion Member Variables

        #region Memeber Functions

        /// <summary>
        /// Creates a new instance of a Label
        /// </summary>
        /// <param name="location">The location of the text</param>
        /// <param name="text">the text to display</param>
        public Label(Vector3 location, string text)
        {
            // Auto-sized text label: width and depth start at 0 and AutoSize is on, so the first
            // draw sizes the box from the measured text.
            this.myLocation = location;
            this.myText = text;
            this.myWidth = 0.0;
            this.myDepth = 0.0; ;
            this.myFont = SystemFonts.DefaultFont;
            this.myTextColour = Color.Black;
            this.myAlwaysFaceCameraFlag = false;

            this.myFontNeedsUpdating = true;
            this.myTextDimensionsNeedUpdating = true;
            this.myLineColour = Color.Black;
            this.myFillColor = Color.Transparent;
            this.myDrawStyle = Entities.DrawStyle.Fill;
            this.myLineStyle = Entities.LineStyle.Solid;
            this.myLineWidth = 1.0f;
            this.myAutoSizeFlag = true;

            this.myLocalRotationMatrix = Matrix4.Identity;

            this.myTextMaxCharacterHeight = 0;
            this.myTextMinCharacterHeight = 0;
            this.myTextLineHeight = 0;
            this.myTextRequiredWidth = 0;
            this.myTextRequiredHeight = 0;
        }

        /// <summary>
        /// Creates a new instance of a Label
        /// </summary>
        /// <param name="location">The location of the centre of the text</param>
        /// <param name="width">The desired width</param>
        /// <param name="depth">The desired height</param>
        public Label(Vector3 location, double width, double depth)
        {
            // Fixed-size empty label centred on location; AutoSize is off, so text that does not
            // fit wraps and is cut off at the bottom edge.
            this.myLocation = location;
            this.myWidth = width;
            this.myDepth = depth;
            this.myText = string.Empty;
            this.myFont = SystemFonts.DefaultFont;
            this.myTextColour = Color.Black;
            this.myAlwaysFaceCameraFlag = false;

            this.myFontNeedsUpdating = true;
            this.myTextDimensionsNeedUpdating = true;
            this.myLineColour = Color.Black;
            this.myFillColor = Color.Transparent;
            this.myDrawStyle = Entities.DrawStyle.Fill;
            this.myLineStyle = Entities.LineStyle.Solid;
            this.myLineWidth = 1.0f;
            this.myAutoSizeFlag = false;

            this.myLocalRotationMatrix = Matrix4.Identity;

            this.myTextMaxCharacterHeight = 0;
            this.myTextMinCharacterHeight = 0;
            this.myTextLineHeight = 0;
            this.myTextRequiredWidth = 0;
            this.myTextRequiredHeight = 0;
        }

        /// <summary>
        /// Creates a new instance of a label, sized and positioned to fit between the specified points
        /// </summary>
        /// <param name="topLeft">Top left of label</param>
        /// <param name="topRight">Top right of label</param>
        /// <param name="bottomRight">Bottom right of label</param>
        /// <param name="bottomLeft">Bottom left of label</param>
        public Label(Vector3 topLeft, Vector3 topRight, Vector3 bottomRight, Vector3 bottomLeft)
        {
            #region Check Shape and Size
            // These four edge vectors test the corners: opposite edges must match as vectors, and
            // adjacent edges must be perpendicular, each within 0.00001. For corners (0,1,0),
            // (2,1,0), (2,0,0), (0,0,0), tmpV1 and tmpV4 are both (-2,0,0), tmpV2 and tmpV3 are
            // both (0,1,0), and their dot product is 0, so the check passes.
            Vector3 tmpV1 = topLeft - topRight;
            Vector3 tmpV2 = topRight - bottomRight;
            Vector3 tmpV3 = topLeft - bottomLeft;
            Vector3 tmpV4 = bottomLeft - bottomRight;

            if (System.Math.Abs((tmpV1 - tmpV4).Length()) > 0.00001) throw new Exception("Points must form a rectangle");
            if (System.Math.Abs((tmpV2 - tmpV3).Length()) > 0.00001) throw new Exception("Points must form a rectangle");
            if (System.Math.Abs(Vector3.Dot(tmpV1, tmpV2)) > 0.00001) throw new Exception("Points must form a rectangle");

            #endregion Check Shape

            #region Calculate rotation matrix to get data in plane xy
            // First rotation: turn the left edge (bottom-left to top-left) onto the +Y axis. It
            // turns about the axis perpendicular to both, by the angle between them.
            tmpV1 = topLeft - bottomLeft;
            Vector3 axisOfRotation1 = new Vector3(0, 1, 0);
            Vector3 normal1 = Vector3.Cross(axisOfRotation1, tmpV1);
            // The acos result in radians is converted to degrees. For a left edge of (1,1,0), the
            // dot product with Y is 1 and the length is about 1.414, so acos(0.7071) is pi/4,
            // giving 45.
            double angleOfRotation1 = 360 * (System.Math.Acos(Vector3.Dot(axisOfRotation1, tmpV1) / tmpV1.Length()) / (2 * System.Math.PI));
            Matrix4 matrix1 = Matrix4.CreateFromAxisAngle(normal1, -angleOfRotation1);

            // The corners are rotated by the negative angle, so after this step the left edge
            // points along +Y.
            Vector3 p1_1 = Vector3.Transform(topLeft, matrix1);
            Vector3 p1_2 = Vector3.Transform(topRight, matrix1);
            Vector3 p1_3 = Vector3.Transform(bottomRight, matrix1);
            Vector3 p1_4 = Vector3.Transform(bottomLeft, matrix1);

            // Second rotation: turn the top edge (top-left to top-right of the already rotated
            // corners) onto the +X axis in the same way, so the rectangle becomes axis-aligned.
            tmpV2 = p1_2 - p1_1;
            Vector3 axisOfRotation2 = new Vector3(1, 0, 0);
            Vector3 normal2 = Vector3.Cross(axisOfRotation2, tmpV2);
            double angleOfRotation2 = 360 * (System.Math.Acos(Vector3.Dot(axisOfRotation2, tmpV2) / tmpV2.Length()) / (2 * System.Math.PI));
            Matrix4 matrix2 = Matrix4.CreateFromAxisAngle(normal2, -angleOfRotation2);

            Vector3 p2_1 = Vector3.Transform(p1_1, matrix2);
            Vector3 p2_2 = Vector3.Transform(p1_2, matrix2);
            Vector3 p2_3 = Vector3.Transform(p1_3, matrix2);
            Vector3 p2_4 = Vector3.Transform(p1_4, matrix2);

            // Centre of the axis-aligned rectangle: halfway along the top edge in X, halfway
            // between bottom and top in Y, at the top-left corner's Z. For rotated corners
            // (0,1,z), (2,1,z), (0,0,z) this gives (1, 0.5, z).
            Vector3 locationAt_p0_0_0 = new Vector3(p2_1.X + (p2_2.X - p2_1.X) / 2, p2_4.Y + (p2_1.Y - p2_4.Y) / 2, p2_1.Z);

            // The positive angles undo both flattening rotations, carrying the flat centre back
            // into the corners' original space.
            Matrix4 rotMat = Matrix4.CreateFromAxisAngle(normal1, angleOfRotation1) * Matrix4.CreateFromAxisAngle(normal2, angleOfRotation2);

            // This local variable shadows the field until the next line copies it across.
            Vector3 myLocation = Vector3.Transform(locationAt_p0_0_0, rotMat);

            this.myLocation = myLocation;
            this.myLocalRotationMatrix = Matrix4.Identity;
            // The matrix is built as translate to the centre, rotate, then translate back, so the
            // two rotations pivot about the label centre rather than the origin.
            this.myLocalRotationMatrix *= Matrix4.CreateTranslation(myLocation.X, myLocation.Y, myLocation.Z);
            this.myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(normal1.X, normal1.Y, normal1.Z), angleOfRotation1);
            this.myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(normal2.X, normal2.Y, normal2.Z), angleOfRotation2);
            this.myLocalRotationMatrix *= Matrix4.CreateTranslation(-myLocation.X, -myLocation.Y, -myLocation.Z);

            // With the rectangle axis-aligned, width is the top edge's X span and depth is the
            // left edge's Y span.
            this.myWidth = p2_2.X - p2_1.X;
            this.myDepth = p2_1.Y - p2_4.Y;
            #endregion Calculate rotation matrix to get data in plane xy

            this.myText = string.Empty;
            this.myFont = SystemFonts.DefaultFont;
            this.myTextColour = Color.Black;
            this.myAlwaysFaceCameraFlag = false;

            this.myFontNeedsUpdating = true;
            this.myTextDimensionsNeedUpdating = true;
            this.myLineColour = Color.Black;
            this.myFillColor = Color.Transparent;
            this.myDrawStyle = Entities.DrawStyle.Fill;
            this.myLineStyle = Entities.LineStyle.Solid;
            this.myLineWidth = 1.0f;
            this.myAutoSizeFlag = false;

            this.myTextMaxCharacterHeight = 0;
            this.myTextMinCharacterHeight = 0;
            this.myTextLineHeight = 0;
            this.myTextRequiredWidth = 0;
            this.myTextRequiredHeight = 0;
        }


        /// <summary>
        /// Sets the label location to fit within the specified points
        /// </summary>
        /// <param name="topLeft">Top left of label</param>
        /// <param name="topRight">Top right of label</param>
        /// <param name="bottomRight">Bottom right of label</param>
        /// <param name="bottomLeft">Bottom left of label</param>
        public void SetLocation(Vector3 topLeft, Vector3 topRight, Vector3 bottomRight, Vector3 bottomLeft)
        {
            #region Check Shape and Size
            // Same checks and rotation derivation as the four-corner constructor; only the
            // placement, rotation, size and text measurements change, while colours, font and text
            // are kept.
            Vector3 tmpV1 = topLeft - topRight;
            Vector3 tmpV2 = topRight - bottomRight;
            Vector3 tmpV3 = topLeft - bottomLeft;
            Vector3 tmpV4 = bottomLeft - bottomRight;

            if (System.Math.Abs((tmpV1 - tmpV4).Length()) > 0.00001) throw new Exception("Points must form a rectangle");
            if (System.Math.Abs((tmpV2 - tmpV3).Length()) > 0.00001) throw new Exception("Points must form a rectangle");
            if (System.Math.Abs(Vector3.Dot(tmpV1, tmpV2)) > 0.00001) throw new Exception("Points must form a rectangle");

            #endregion Check Shape

            #region Calculate rotation matrix to get data in plane xy
            tmpV1 = topLeft - bottomLeft;
            Vector3 axisOfRotation1 = new Vector3(0, 1, 0);
            Vector3 normal1 = Vector3.Cross(axisOfRotation1, tmpV1);
            double angleOfRotation1 = 360 * (System.Math.Acos(Vector3.Dot(axisOfRotation1, tmpV1) / tmpV1.Length()) / (2 * System.Math.PI));
            Matrix4 matrix1 = Matrix4.CreateFromAxisAngle(normal1, -angleOfRotation1);

            Vector3 p1_1 = Vector3.Transform(topLeft, matrix1);
            Vector3 p1_2 = Vector3.Transform(topRight, matrix1);
            Vector3 p1_3 = Vector3.Transform(bottomRight, matrix1);
            Vector3 p1_4 = Vector3.Transform(bottomLeft, matrix1);

            tmpV2 = p1_2 - p1_1;
            Vector3 axisOfRotation2 = new Vector3(1, 0, 0);
            Vector3 normal2 = Vector3.Cross(axisOfRotation2, tmpV2);
            double angleOfRotation2 = 360 * (System.Math.Acos(Vector3.Dot(axisOfRotation2, tmpV2) / tmpV2.Length()) / (2 * System.Math.PI));
            Matrix4 matrix2 = Matrix4.CreateFromAxisAngle(normal2, -angleOfRotation2);

            Vector3 p2_1 = Vector3.Transform(p1_1, matrix2);
            Vector3 p2_2 = Vector3.Transform(p1_2, matrix2);
            Vector3 p2_3 = Vector3.Transform(p1_3, matrix2);
            Vector3 p2_4 = Vector3.Transform(p1_4, matrix2);

            Vector3 locationAt_p0_0_0 = new Vector3(p2_1.X + (p2_2.X - p2_1.X) / 2, p2_4.Y + (p2_1.Y - p2_4.Y) / 2, p2_1.Z);

            Matrix4 rotMat = Matrix4.CreateFromAxisAngle(normal1, angleOfRotation1) * Matrix4.CreateFromAxisAngle(normal2, angleOfRotation2);

            Vector3 myLocation = Vector3.Transform(locationAt_p0_0_0, rotMat);

            this.myLocation = myLocation;
            this.myLocalRotationMatrix = Matrix4.Identity;
            this.myLocalRotationMatrix *= Matrix4.CreateTranslation(myLocation.X, myLocation.Y, myLocation.Z);
            this.myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(normal1.X, normal1.Y, normal1.Z), angleOfRotation1);
            this.myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(normal2.X, normal2.Y, normal2.Z), angleOfRotation2);
            this.myLocalRotationMatrix *= Matrix4.CreateTranslation(-myLocation.X, -myLocation.Y, -myLocation.Z);

            this.myWidth = p2_2.X - p2_1.X;
            this.myDepth = p2_1.Y - p2_4.Y;
            #endregion Calculate rotation matrix to get data in plane xy

            // Clearing the measurements and raising the flag makes the next draw remeasure the
            // text against the new size.
            this.myTextDimensionsNeedUpdating = true;
            this.myTextMaxCharacterHeight = 0;
            this.myTextMinCharacterHeight = 0;
            this.myTextLineHeight = 0;
            this.myTextRequiredWidth = 0;
            this.myTextRequiredHeight = 0;
        }


        /// <summary>
        /// Gets or Sets whether to auto size the label to fit contain all the text.
        /// </summary>
        public bool AutoSize
        {
            get { return this.myAutoSizeFlag; }
            set { this.myAutoSizeFlag = value; }
        }

        /// <summary>
        /// Gets or Sets the width of the frame line
        /// </summary>
        public float LineWidth
        {
            get { return this.myLineWidth; }
            set { this.myLineWidth = value; }
        }

        /// <summary>
        /// Gets or Sets whether fill or outline is displayed
        /// </summary>
        public DrawStyle DrawStyle
        {
            get { return this.myDrawStyle; }
            set { this.myDrawStyle = value; }
        }

        /// <summary>
        /// Gets or Sets whether outline is solid or dotted
        /// </summary>
        public LineStyle LineStyle
        {
            get { return this.myLineStyle; }
            set { this.myLineStyle = value; }
        }

        /// <summary>
        /// Gets or Sets the fill colour
        /// </summary>
        public Color FillColour
        {
            get { return this.myFillColor; }
            set { this.myFillColor = value; }
        }

        /// <summary>
        /// Gets or Sets the Line colour
        /// </summary>
        public Color LineColour
        {
            get { return this.myLineColour; }
            set { this.myLineColour = value; }
        }

        /// <summary>
        /// Gets the location of the top left point
        /// </summary>
        public Vector3 TopLeft
        {
            get
            {
                // Offsets the centre by half the width and depth within the label plane, then maps
                // the point through myTransformationMatrix. For centre (0,0,0), width 4 and depth
                // 2, the point before mapping is (-2,1,0).
                return Vector3.Transform(new Vector3(myLocation.X - myWidth / 2, myLocation.Y + myDepth / 2, myLocation.Z), myTransformationMatrix);
            }
        }

        /// <summary>
        /// Gets the location of the top right point
        /// </summary>
        public Vector3 TopRight
        {
            get
            {
                return Vector3.Transform(new Vector3(myLocation.X + myWidth / 2, myLocation.Y + myDepth / 2, myLocation.Z), myTransformationMatrix);
            }
        }

        /// <summary>
        /// Gets the location of the bottom left point
        /// </summary>
        public Vector3 BottomLeft
        {
            get
            {
                return Vector3.Transform(new Vector3(myLocation.X - myWidth / 2, myLocation.Y - myDepth / 2, myLocation.Z), myTransformationMatrix);
            }
        }

        /// <summary>
        /// Gets the location of the bottom right point
        /// </summary>
        public Vector3 BottomRight
        {
            get
            {
                return Vector3.Transform(new Vector3(myLocation.X + myWidth / 2, myLocation.Y - myDepth / 2, myLocation.Z), myTransformationMatrix);
            }
        }

        /// <summary>
        /// Gets or Sets the font used to display the text
        /// </summary>
        public Font Font
        {
            get { return this.myFont; }
            set
            {
                this.myFont = value;
                // A new font invalidates both the glyph lists and every measurement taken from
                // their metrics.
                this.myFontNeedsUpdating = true;
                this.myTextDimensionsNeedUpdating = true;
            }
        }

        /// <summary>
        /// Gets or Sets whethe the label should always face the camera.
        /// </summary>
        public bool AlwaysFaceCamera
        {
            get { return this.myAlwaysFaceCameraFlag; }
            set { this.myAlwaysFaceCameraFlag = value; }
        }

        /// <summary>
        /// Gets or Sets the colour of the text
        /// </summary>
        public Color TextColour
        {
            get { return this.myTextColour; }
            set { this.myTextColour = value; }
        }

        /// <summary>
        /// Gets or Sets the location of the entity in the parent co-ordinate system
        /// </summary>
        public Vector3 Location
        {
            get { return this.myLocation; }
            // Setting this does not rebuild myLocalRotationMatrix, which keeps the pivot computed
            // by the four-corner constructor or SetLocation.
            set { this.myLocation = value; }
        }

        /// <summary>
        /// Gets or Sets the width of the Label
        /// </summary>
        public double Width
        {
            get { return this.myWidth; }
            // While AutoSize is on, the next draw replaces this value with the measured text
            // width.
            set { this.myWidth = value; }
        }

        /// <summary>
        /// Gets or Sets the the depth of the Label
        /// </summary>
        public double Depth
        {
            get { return this.myDepth; }
            set { this.myDepth = value; }
        }

        /// <summary>
        /// Gets or Sets the text to display
        /// </summary>
        public string Text
        {
            get { return this.myText; }
            // Only the measurements need redoing; the glyph lists already cover every character
            // code from 0 to 255.
            set { this.myText = value; this.myTextDimensionsNeedUpdating = true; }
        }

        /// <summary>
        /// Gets whether the entity is transparent
        /// </summary>
        public override bool IsTransparent
        {
            get
            {
                // DrawStyle is read as flags. With the defaults (Fill style and Color.Transparent
                // fill, alpha 0), the first test returns true.
                if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill && myFillColor.A < 255)
                    return true;

                if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line && myLineColour.A < 255)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Draws the label
        /// </summary>
        protected override void DoDraw()
        {
            // Nothing is drawn when the label is hidden or its style has no flags set.
            if (!myVisibleFlag) return;
            if (myDrawStyle == 0) return;

            // Fonts are built before measuring because UpdateTextDimensions reads the gmf metrics
            // that BuildFont fills.
            if (myFontNeedsUpdating)
                BuildFont();

            if (myTextDimensionsNeedUpdating)
                UpdateTextDimensions();

            // Auto-size reapplies on every draw, so edits to Width or Depth do not last while it
            // is on.
            if (myAutoSizeFlag)
            {
                myWidth = myTextRequiredWidth;
                myDepth = myTextRequiredHeight;
            }

            // Alpha blending lets partly transparent fill, line and text colours mix with what is
            // already drawn; it is disabled again at the end.
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // Push name for selection
            GL.PushName((uint)myParentCollection.IndexOf(this));

            GL.PushMatrix();

            // Order of transforms: the entity transformation, then the local rotation that pivots
            // about the centre, then the translation to the centre, so the box drawn about the
            // origin lands at myLocation.
            GL.MultMatrix(myTransformationMatrix.ToArray());
            GL.MultMatrix(myLocalRotationMatrix);

            GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);


            // Reads the modelview accumulated so far, keeps only its rotation part and multiplies
            // by the inverse. This cancels that rotation while keeping the translation, so the
            // label faces the viewer.
            if (myAlwaysFaceCameraFlag)
            {
                double[] mat = new double[16];
                GL.GetDouble(GetPName.ModelviewMatrix, mat);
                Matrix4 modelView = new Matrix4(mat);

                modelView = modelView.Rotation;
                modelView = Matrix4.Invert(modelView);

                GL.MultMatrix(modelView);
            }

            if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
            {
                // The fill rectangle is skipped only when the colour equals Color.Transparent
                // exactly; other colours with low alpha are still drawn and blended.
                if (myFillColor != Color.Transparent)
                {
                    GL.Color4(myFillColor);
                    GL.Rect(-myWidth / 2, myDepth / 2, myWidth / 2, -myDepth / 2);
                }

                // Text is printed only inside the Fill branch, so a label styled with Line alone
                // shows its outline but no text.
                if (!string.IsNullOrEmpty(myText))
                {
                    GL.Color4(myTextColour);
                    PrintText(myText);
                }
            }


            if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
            {
                // The current line width is read here and restored after the outline, so the
                // label's width does not carry over to later drawing.
                float[] lw = new float[1];

                GL.GetFloat(GetPName.LineWidth, lw);

                GL.LineWidth(myLineWidth);

                // None and the two patterned styles set stipple state here; stipple is switched
                // off again right after the outline is drawn.
                if (myLineStyle == Entities.LineStyle.None)
                {
                    GL.Disable(EnableCap.LineStipple);
                }
                else if (myLineStyle == Entities.LineStyle.Dotted)
                {
                    GL.LineStipple(1, (short)0x0101);
                    GL.Enable(EnableCap.LineStipple);
                }
                else if (myLineStyle == Entities.LineStyle.Dashed)
                {
                    GL.LineStipple(1, (short)0x00FF);
                    GL.Enable(EnableCap.LineStipple);
                }

                GL.Color4(myLineColour);
                // Corners are given in the order top-left, bottom-left, bottom-right, top-right;
                // LineLoop closes the loop back to the first corner.
                GL.Begin(BeginMode.LineLoop);
                GL.Vertex2(-myWidth / 2, myDepth / 2);
                GL.Vertex2(-myWidth / 2, -myDepth / 2);
                GL.Vertex2(myWidth / 2, -myDepth / 2);
                GL.Vertex2(myWidth / 2, myDepth / 2);
                GL.End();
                GL.Disable(EnableCap.LineStipple);

                GL.LineWidth(lw[0]);
            }

            // The pops come in reverse order of the pushes, matrix before name, leaving the GL
            // stacks as they were before the draw.
            GL.PopMatrix();
            GL.PopName();
            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// There is one metrics entry per character code 0 to 255. Text characters are used
        /// directly as indices; characters above 255 have no glyph and are left out.
        /// </summary>
        private GLYPHMETRICSFLOAT[] gmf = new GLYPHMETRICSFLOAT[256];

        /// <summary>
        /// Needs Panel to be set when it first runs, because it reads Panel.DeviceContext. It
        /// creates a GDI font that matches myFont's family, size, bold and italic, selects it into
        /// the panel's device context, and turns glyphs 0 to 255 into polygon display lists. Their
        /// metrics go into gmf.
        /// </summary>
        private void BuildFont()
        {
            nint DC = Panel.DeviceContext;

            // Reserves 256 consecutive lists; the base returned is stored so that a character code
            // can be added to it directly.
            myFontBaseList = GL.GenLists(256);

            nint hFont;

            FontWeight fw = FontWeight.Normal;
            uint italic = 0;

            if (myFont.Bold)
                fw = FontWeight.Bold;
            if (myFont.Italic)
                italic = 1;

            // The height is negative, which in GDI asks for a character height rather than a cell
            // height. The size is cast to int, so 8.25 becomes -8.
            hFont = GDI32.CreateFont(-(int)myFont.Size, 0, 0, 0, fw, italic, 0, 0, CharacterSet.Ansi, OutputPrecision.TrueType, ClipPrecision.Default,
                OutputQuality.AntiAliased, FontPitchAndFamily.FamilyDontCare, myFont.FontFamily.Name);

            GDI32.SelectObject(DC, hFont);

            // Builds one list per character from 0 to 255, with deviation 0.0 and extrusion 0.2
            // along z. It also fills gmf, whose metrics are in the same units the lists draw in,
            // so they can be compared directly with width and depth.
            WGL.UseFontOutlines(DC, 0, 255, myFontBaseList, 0.0f, 0.2f, FontFormat.Polygons, gmf);

            myFontNeedsUpdating = false;
        }

        /// <summary>
        /// Text measurements shared by DoDraw (auto-size) and PrintText (placement). They are valid
        /// only after UpdateTextDimensions has run for the current text and font.
        /// </summary>
        private double myTextMaxCharacterHeight = 0;
        private double myTextMinCharacterHeight = 0;
        private double myTextLineHeight = 0;
        private double myTextRequiredWidth = 0;
        private double myTextRequiredHeight = 0;

        /// <summary>
        /// Walks the text once. The required width is the widest line's sum of glyph advances; the
        /// line height is the tallest glyph top minus the lowest glyph bottom; the required height
        /// is that line height times the number of lines.
        /// </summary>
        private void UpdateTextDimensions()
        {
            myTextMaxCharacterHeight = 0;
            myTextMinCharacterHeight = 0;
            myTextLineHeight = 0;
            myTextRequiredWidth = 0;
            myTextRequiredHeight = 0;

            // lineCount starts at 1, so empty or single-line text counts as one line.
            double lineWidth = 0;
            int lineCount = 1;

            for (int i = 0; i < myText.Length; i++)
            {
                // A line break is recognised only as the whole Environment.NewLine sequence. Its
                // characters after the first are skipped.
                if (string.CompareOrdinal(myText, i, Environment.NewLine, 0, Environment.NewLine.Length) == 0)
                {
                    if (lineWidth > myTextRequiredWidth)
                        myTextRequiredWidth = lineWidth;
                    lineCount++;
                    lineWidth = 0;
                    i += Environment.NewLine.Length - 1;
                }
                else if (myText[i] <= 255)
                {
                    // The glyph's top above the baseline is its origin y. Its bottom is that
                    // origin y minus the black-box height, which is negative for glyphs that drop
                    // below the baseline.
                    float characterMaxHeight = gmf[myText[i]].gmfptGlyphOrigin.y;
                    float characterMinHeight = gmf[myText[i]].gmfptGlyphOrigin.y - gmf[myText[i]].gmfBlackBoxY;
                    float characterWidth = gmf[myText[i]].gmfCellIncX;

                    // Zero is treated as unset, so the first glyph always seeds both extremes. If
                    // the extremes are 0.7 and -0.2, the line height is 0.9, and two lines need
                    // 1.8.
                    if (myTextMaxCharacterHeight == 0 || myTextMaxCharacterHeight < characterMaxHeight)
                        myTextMaxCharacterHeight = characterMaxHeight;

                    if (myTextMinCharacterHeight == 0 || myTextMinCharacterHeight > characterMinHeight)
                        myTextMinCharacterHeight = characterMinHeight;

                    lineWidth += characterWidth;
                }
            }
            if (lineWidth > myTextRequiredWidth)
                myTextRequiredWidth = lineWidth;

            // Every line gets the same height, taken from the extremes across the whole text
            // rather than from each line.
            myTextLineHeight = myTextMaxCharacterHeight - myTextMinCharacterHeight;
            myTextRequiredHeight = myTextLineHeight * lineCount;

            myTextDimensionsNeedUpdating = false;
        }

        /// <summary>
        /// Lays out glyphs from the top-left corner of the box in the current local frame. It wraps
        /// a character that would pass the right edge onto the next line and stops at the first
        /// character whose line would fall below the bottom edge.
        /// </summary>
        private void PrintText(string text)
        {
            GL.PushMatrix();

            // The first baseline sits one tallest-glyph height below the top edge, so the tallest
            // glyph touches the top.
            double yStart = (myDepth / 2) - myTextMaxCharacterHeight;
            double xStart = -myWidth / 2;

            int line = 0;

            // Display-list attributes are saved here and restored after the loop.
            GL.PushAttrib(AttribMask.ListBit);

            double lineWidth = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (string.CompareOrdinal(text, i, Environment.NewLine, 0, Environment.NewLine.Length) == 0)
                {
                    line++;
                    lineWidth = 0;
                    i += Environment.NewLine.Length - 1;
                }
                else if (text[i] <= 255)
                {
                    // The pen position is the left edge plus the advance already used on this
                    // line, and one line height lower for each line before it.
                    Vector3 characterStart = new Vector3(xStart + lineWidth, yStart - line * myTextLineHeight, 0);

                    // A break ends the whole loop: once a glyph's lowest point would fall below
                    // the bottom edge, no later character is drawn either.
                    if (characterStart.Y + myTextMinCharacterHeight < -myDepth / 2)
                        break;

                    float charWidth = gmf[text[i]].gmfCellIncX;

                    // With width 1.0 and advances of 0.6, "AB" draws A at x -0.5; B would need
                    // 1.2, so it moves to the next line.
                    if (lineWidth + charWidth <= myWidth)
                    {
                        GL.PushMatrix();
                        GL.Translate(characterStart.X, characterStart.Y, characterStart.Z);
                        GL.CallList(myFontBaseList + text[i]);
                        lineWidth += charWidth;
                        GL.PopMatrix();
                    }
                    else
                    {
                        // Stepping i back makes the loop try the same character again at the start
                        // of the new line.
                        line++;
                        lineWidth = 0;
                        i--;
                    }
                }
            }
            GL.PopAttrib();
            GL.PopMatrix();
        }
        #endregion Memeber Functions
    }
}
