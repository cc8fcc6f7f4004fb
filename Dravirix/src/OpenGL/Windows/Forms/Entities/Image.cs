/*
 * Draws a flat rectangle in 3D space, optionally filled with a colour, covered with a bitmap
 * texture and outlined. The rectangle is centred on a location, with a width along local X and a
 * depth along local Y. It can be built from a centre and size, or from four corners that two
 * rotations reduce to an axis-aligned rectangle; the size, the centre and a rotation about that
 * centre are then kept. Setting a bitmap raises a flag, so DoDraw uploads the pixels into an
 * OpenGL texture before drawing. DoDraw applies the entity transformation, the local rotation and
 * the centre translation, then emits the fill, the textured quad and the outline.
 */
using System.Drawing.Imaging;
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using Dravirix.OpenGL.Windows.Forms.Events;
using Dravirix.OpenGL.Windows.Forms;
using Dravirix.Math;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    public class Image : Entity
    {
        #region Variables

        /// <summary>
        /// Centre of the rectangle before rotation; the corners lie at plus or minus half the width
        /// and depth from it in the XY plane.
        /// </summary>
        private Vector3 myLocation;
        private double myWidth;
        private double myDepth;
        private Bitmap myImage;
        /// <summary>
        /// True when the bitmap must be uploaded; UpdateTexture clears it only after an upload, so
        /// it stays true while no bitmap is set.
        /// </summary>
        private bool myTextureNeedsUpdatingFlag;
        /// <summary>
        /// OpenGL texture name, or -1 until UpdateTexture first generates one; later uploads reuse
        /// it.
        /// </summary>
        private int myTextureID;
        private Color myLineColour;
        private Color myFillColor;
        private DrawStyle myDrawStyle;
        private LineStyle myLineStyle;
        private float myLineWidth;
        /// <summary>
        /// Rotation about myLocation that tilts the XY-plane rectangle to match the corners given
        /// to the four-corner constructor or SetLocation; identity for the centre-and-size
        /// constructors.
        /// </summary>
        private Matrix4 myLocalRotationMatrix;

        #endregion

        #region Constructors

        /// <summary>
        /// With the default Fill style, a transparent fill colour and no bitmap, nothing is drawn
        /// until a bitmap or fill colour is set.
        /// </summary>
        public Image(Vector3 location, double width, double depth)
        {
            myLocation = location;
            myWidth = width;
            myDepth = depth;
            myTextureNeedsUpdatingFlag = true;
            myTextureID = -1;
            myImage = null;
            myLineColour = Color.Black;
            myFillColor = Color.Transparent;
            myDrawStyle = DrawStyle.Fill;
            myLineStyle = LineStyle.Solid;
            myLineWidth = 1.0f;
            myLocalRotationMatrix = Matrix4.Identity;
        }

        /// <summary>
        /// Takes the corners in order around the rectangle and throws if they do not form a
        /// rectangle within 1e-5; SetLocation repeats the same steps.
        /// </summary>
        public Image(Vector3 topLeft, Vector3 topRight, Vector3 bottomRight, Vector3 bottomLeft)
        {
            // Opposite sides must be equal vectors, which makes a parallelogram, and the top and
            // right sides must be perpendicular; the tolerances are absolute, so they do not scale
            // with the rectangle's size.
            Vector3 topSide = topLeft - topRight;
            Vector3 rightSide = topRight - bottomRight;
            Vector3 leftSide = topLeft - bottomLeft;
            Vector3 bottomSide = bottomLeft - bottomRight;

            if(System.Math.Abs((topSide - bottomSide).Length()) > 1e-5)
                throw new Exception("Points must form a rectangle");

            if(System.Math.Abs((rightSide - leftSide).Length()) > 1e-5)
                throw new Exception("Points must form a rectangle");

            if(System.Math.Abs(Vector3.Dot(topSide, rightSide)) > 1e-5)
                throw new Exception("Points must form a rectangle");

            // First rotation: the angle in degrees between the left side (bottom to top) and +Y,
            // about their cross product. For example, left = (0, 2, 0) gives a zero cross product
            // and angle 0, so the fallback Z axis applies no turn; left = (0, -2, 0) gives angle
            // 180, a half turn about Z.
            Vector3 left = topLeft - bottomLeft;
            Vector3 up = new Vector3(0, 1, 0);
            Vector3 axis = Vector3.Cross(up, left);
            if (axis.Length() == 0)
                axis = new Vector3(0, 0, 1);
            double angle = 180.0 / System.Math.PI * System.Math.Acos((Vector3.Dot(up, left) / left.Length()));

            // The corners are rotated by minus that angle to turn the left side onto +Y.
            Matrix4 matrix = Matrix4.CreateFromAxisAngle(axis, -angle);

            Vector3 topLeft1 = Vector3.Transform(topLeft, matrix);
            Vector3 topRight1 = Vector3.Transform(topRight, matrix);
            Vector3 bottomRight1 = Vector3.Transform(bottomRight, matrix);
            Vector3 bottomLeft1 = Vector3.Transform(bottomLeft, matrix);

            // Second rotation: the same method with the top side (left to right) and +X, falling
            // back to the Y axis when they are parallel, after which the sides lie along the axes.
            Vector3 top = topRight1 - topLeft1;
            Vector3 right = new Vector3(1, 0, 0);
            Vector3 axis1 = Vector3.Cross(right, top);
            if (axis1.Length() == 0)
                axis1 = new Vector3(0, 1, 0);
            double angle1 = 180.0 / System.Math.PI * System.Math.Acos((Vector3.Dot(right, top) / top.Length()));

            Matrix4 matrix1 = Matrix4.CreateFromAxisAngle(axis1, -angle1);

            Vector3 topLeft2 = Vector3.Transform(topLeft1, matrix1);
            Vector3 topRight2 = Vector3.Transform(topRight1, matrix1);
            Vector3 bottomRight2 = Vector3.Transform(bottomRight1, matrix1);
            Vector3 bottomLeft2 = Vector3.Transform(bottomLeft1, matrix1);

            // Centre of the aligned rectangle: x midway between the top corners, y midway between
            // bottom-left and top-left, z from top-left. Example: top-left (1, 5, 3), top-right
            // (7, 5, 3) and bottom-left (1, 1, 3) give (4, 3, 3).
            Vector3 average = new Vector3(topLeft2.X + (topRight2.X - topLeft2.X) / 2, bottomLeft2.Y + (topLeft2.Y - bottomLeft2.Y) / 2, topLeft2.Z);

            // The positive angles carry the aligned centre back to the orientation of the original
            // corners.
            Matrix4 matrix2 = Matrix4.CreateFromAxisAngle(axis, angle) * Matrix4.CreateFromAxisAngle(axis1, angle1);
            Vector3 loc = Vector3.Transform(average, matrix2);

            myLocation = loc;

            // Translate to loc, rotate, translate back: a rotation about loc, so the rectangle
            // that DoDraw places at myLocation is tilted in place rather than about the origin.
            myLocalRotationMatrix = Matrix4.Identity;
            myLocalRotationMatrix *= Matrix4.CreateTranslation(loc.X, loc.Y, loc.Z);
            myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(axis.X, axis.Y, axis.Z), angle);
            myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(axis1.X, axis1.Y, axis1.Z), angle1);
            myLocalRotationMatrix *= Matrix4.CreateTranslation(-loc.X, -loc.Y, -loc.Z);

            // Size measured in the aligned frame; with the example above, width 6 and depth 4.
            myWidth = topRight2.X - topLeft2.X;
            myDepth = topLeft2.Y - bottomLeft2.Y;

            // The same defaults as the centre-and-size constructor, which this one does not chain
            // to.
            myTextureNeedsUpdatingFlag = true;
            myTextureID = -1;
            myImage = null;
            myLineColour = Color.Black;
            myFillColor = Color.Transparent;
            myDrawStyle = DrawStyle.Fill;
            myLineStyle = LineStyle.Solid;
            myLineWidth = 1.0f;
        }

        /// <summary>
        /// The texture flag already set by the chained constructor makes the first DoDraw upload
        /// this bitmap.
        /// </summary>
        public Image(Vector3 location, double width, double depth, Bitmap image) : this(location, width, depth)
        {
            myImage = image;
        }

        /// <summary>
        /// Moves an existing image using the four-corner constructor's validation and alignment,
        /// leaving the texture flag, colours and styles unchanged.
        /// </summary>
        public void SetLocation(Vector3 topLeft, Vector3 topRight, Vector3 bottomRight, Vector3 bottomLeft)
        {
            Vector3 topSide = topLeft - topRight;
            Vector3 rightSide = topRight - bottomRight;
            Vector3 leftSide = topLeft - bottomLeft;
            Vector3 bottomSide = bottomLeft - bottomRight;

            if(System.Math.Abs((topSide - bottomSide).Length()) > 1e-5)
                throw new Exception("Points must form a rectangle");

            if(System.Math.Abs((rightSide - leftSide).Length()) > 1e-5)
                throw new Exception("Points must form a rectangle");

            if(System.Math.Abs(Vector3.Dot(topSide, rightSide)) > 1e-5)
                throw new Exception("Points must form a rectangle");

            Vector3 left = topLeft - bottomLeft;
            Vector3 up = new Vector3(0, 1, 0);
            Vector3 axis = Vector3.Cross(up, left);
            if (axis.Length() == 0)
                axis = new Vector3(0, 0, 1);
            double angle = 180.0 / System.Math.PI * System.Math.Acos((Vector3.Dot(up, left) / left.Length()));

            Matrix4 matrix = Matrix4.CreateFromAxisAngle(axis, -angle);

            Vector3 topLeft1 = Vector3.Transform(topLeft, matrix);
            Vector3 topRight1 = Vector3.Transform(topRight, matrix);
            Vector3 bottomRight1 = Vector3.Transform(bottomRight, matrix);
            Vector3 bottomLeft1 = Vector3.Transform(bottomLeft, matrix);

            Vector3 top = topRight1 - topLeft1;
            Vector3 right = new Vector3(1, 0, 0);
            Vector3 axis1 = Vector3.Cross(right, top);
            if (axis1.Length() == 0)
                axis1 = new Vector3(0, 1, 0);
            double angle1 = 180.0 / System.Math.PI * System.Math.Acos((Vector3.Dot(right, top) / top.Length()));

            Matrix4 matrix1 = Matrix4.CreateFromAxisAngle(axis1, -angle1);

            Vector3 topLeft2 = Vector3.Transform(topLeft1, matrix1);
            Vector3 topRight2 = Vector3.Transform(topRight1, matrix1);
            Vector3 bottomRight2 = Vector3.Transform(bottomRight1, matrix1);
            Vector3 bottomLeft2 = Vector3.Transform(bottomLeft1, matrix1);

            Vector3 average = new Vector3(topLeft2.X + (topRight2.X - topLeft2.X) / 2, bottomLeft2.Y + (topLeft2.Y - bottomLeft2.Y) / 2, topLeft2.Z);

            Matrix4 matrix2 = Matrix4.CreateFromAxisAngle(axis, angle) * Matrix4.CreateFromAxisAngle(axis1, angle1);
            Vector3 loc = Vector3.Transform(average, matrix2);

            myLocation = loc;

            myLocalRotationMatrix = Matrix4.Identity;
            myLocalRotationMatrix *= Matrix4.CreateTranslation(loc.X, loc.Y, loc.Z);
            myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(axis.X, axis.Y, axis.Z), angle);
            myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(axis1.X, axis1.Y, axis1.Z), angle1);
            myLocalRotationMatrix *= Matrix4.CreateTranslation(-loc.X, -loc.Y, -loc.Z);

            myWidth = topRight2.X - topLeft2.X;
            myDepth = topLeft2.Y - bottomLeft2.Y;
        }

        #endregion

        #region Properties
        public float LineWidth
        {
            get { return myLineWidth; }
            set { myLineWidth = value; }
        }

        public DrawStyle DrawStyle
        {
            get { return myDrawStyle; }
            set { myDrawStyle = value; }
        }

        public LineStyle LineStyle
        {
            get { return myLineStyle; }
            set { myLineStyle = value; }
        }

        public Color FillColour
        {
            set { myFillColor = value; }
            get { return myFillColor; }
        }

        public Color LineColour
        {
            set { myLineColour = value; }
            get { return myLineColour; }
        }

        /// <summary>
        /// Corners are computed from the centre and size in the XY plane and passed through the
        /// inherited myTransformationMatrix only; myLocalRotationMatrix is not applied here.
        /// Example: centre (0, 0, 0), width 4 and depth 2 give TopLeft (-2, 1, 0) before the
        /// transformation.
        /// </summary>
        public Vector3 TopLeft
        {
            get { return Vector3.Transform(new Vector3(myLocation.X - myWidth / 2, myLocation.Y + myDepth / 2, myLocation.Z), myTransformationMatrix); }
        }

        public Vector3 TopRight
        {
            get { return Vector3.Transform(new Vector3(myLocation.X + myWidth / 2, myLocation.Y + myDepth / 2, myLocation.Z), myTransformationMatrix); }
        }

        public Vector3 BottomLeft
        {
            get { return Vector3.Transform(new Vector3(myLocation.X - myWidth / 2, myLocation.Y - myDepth / 2, myLocation.Z), myTransformationMatrix); }
        }

        public Vector3 BottomRight
        {
            get { return Vector3.Transform(new Vector3(myLocation.X + myWidth / 2, myLocation.Y - myDepth / 2, myLocation.Z), myTransformationMatrix); }
        }

        /// <summary>
        /// Each flag is checked separately: a style including Fill with fill alpha below 255, or
        /// including Line with line alpha below 255, counts as transparent. With the defaults (Fill
        /// and Color.Transparent, alpha 0), an image reports transparent.
        /// </summary>
        public override bool IsTransparent
        {
            get
            {
                if (((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill) && (myFillColor.A < 255))
                    return true;

                if (((myDrawStyle & DrawStyle.Line) == DrawStyle.Line) && (myLineColour.A < 255))
                    return true;

                return false;
            }
        }

        public Bitmap Bitmap
        {
            set
            {
                // A new bitmap, or null, is marked for upload on the next DoDraw; with null,
                // UpdateTexture does nothing and the old texture name is kept.
                myImage = value;
                myTextureNeedsUpdatingFlag = true;
            }
            get
            {
                return myImage;
            }
        }

        public Vector3 Location
        {
            set
            {
                myLocation = value; myTextureNeedsUpdatingFlag = true;
            }
            get
            {
                return myLocation;
            }
        }

        public double Width
        {
            set
            {
                myWidth = value; myTextureNeedsUpdatingFlag = true;
            }
            get
            {
                return myWidth;
            }
        }

        public double Depth
        {
            set
            {
                myDepth = value; myTextureNeedsUpdatingFlag = true;
            }
            get
            {
                return myDepth;
            }
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Copies myImage into the OpenGL texture; it is called only from DoDraw, where GL calls
        /// are already being issued. With no bitmap nothing happens and the flag stays set, so each
        /// draw checks again.
        /// </summary>
        private void UpdateTexture()
        {
            if (myImage != null)
            {
                // Locking as Format32bppArgb makes GDI+ convert any source format to 32-bit pixels
                // stored in memory as blue, green, red and alpha bytes, which is why the upload
                // below declares Bgra.
                BitmapData imageData = myImage.LockBits(new System.Drawing.Rectangle(0, 0, myImage.Width, myImage.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                if (myTextureID < 0)
                {
                    // Generated once; later uploads replace the image held by the same texture
                    // name.
                    myTextureID = GL.GenTexture();
                }
                GL.BindTexture(TextureTarget.Texture2D, myTextureID);
                // Linear filters without mipmaps: the default minification filter uses mipmaps,
                // and with only level 0 defined the texture would be incomplete.
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)(TextureMinFilter.Linear));
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)(TextureMagFilter.Linear));
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, myImage.Width, myImage.Height, 0, PixelFormat.Bgra, PixelType.UnsignedByte, imageData.Scan0);
                // Unlocked only after TexImage2D has read the pixels from Scan0.
                myImage.UnlockBits(imageData);
                myTextureNeedsUpdatingFlag = false;
            }
        }
        #endregion

        #region Overrides

        protected override void DoDraw()
        {
            if (!myVisibleFlag)
                return;

            if (myDrawStyle == DrawStyle.Neither)
                return;

            // The upload happens lazily here, inside the drawing pass.
            if (myTextureNeedsUpdatingFlag)
                this.UpdateTexture();

            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // Pushes this image's index in its parent collection onto the OpenGL name stack so
            // selection-mode picking can identify it; it is popped at the end, together with the
            // matrix.
            GL.PushName((uint)myParentCollection.IndexOf(this));
            GL.PushMatrix();

            // Order: the entity transformation, then the rotation about the centre, then the move
            // to the centre, so the shapes below are drawn around the origin in the XY plane.
            GL.MultMatrix(myTransformationMatrix.ToArray());
            GL.MultMatrix(myLocalRotationMatrix);

            GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);


            // Draw it
            if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
            {
                // Only a colour equal to Color.Transparent skips the backing rectangle; other
                // colours, including partly transparent ones, are blended under the texture.
                if (myFillColor != Color.Transparent)
                {
                    GL.Color4(myFillColor);
                    GL.Rect(-myWidth / 2, myDepth / 2, myWidth / 2, -myDepth / 2);
                }

                if (myImage != null)
                {
                    GL.Enable(EnableCap.Texture2D);
                    GL.BindTexture(TextureTarget.Texture2D, myTextureID);
                    // White, so the current colour does not tint the texture under OpenGL's
                    // default modulate texture environment.
                    GL.Color3(Color.White);
                    GL.Begin(BeginMode.Quads);
                    // Texture coordinate (0, 0) is the first row of the locked bitmap data and is
                    // mapped to the top-left corner, so the image appears upright.
                    GL.TexCoord2(0f, 0f);
                    GL.Vertex2(-myWidth / 2, myDepth / 2);
                    GL.TexCoord2(1f, 0f);
                    GL.Vertex2(myWidth / 2, myDepth / 2);
                    GL.TexCoord2(1f, 1f);
                    GL.Vertex2(myWidth / 2, -myDepth / 2);
                    GL.TexCoord2(0f, 1f);
                    GL.Vertex2(-myWidth / 2, -myDepth / 2);
                    GL.End();
                    GL.Disable(EnableCap.Texture2D);
                }
            }

            if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
            {
                float[] data = new float[1];
                // The current line width is saved and restored below so later drawing is
                // unaffected; stipple is likewise disabled again after the outline.
                GL.GetFloat(GetPName.LineWidth, data);
                GL.LineWidth(myLineWidth);

                // Any other LineStyle value leaves the stipple state as it was.
                if (myLineStyle == LineStyle.Solid)
                    GL.Disable(EnableCap.LineStipple);
                else if (myLineStyle == LineStyle.Dotted)
                {
                    GL.LineStipple(1, 0x0101);
                    GL.Enable(EnableCap.LineStipple);
                }
                else if (myLineStyle == LineStyle.Dashed)
                {
                    GL.LineStipple(1, 0x00FF);
                    GL.Enable(EnableCap.LineStipple);
                }

                GL.Color4(myLineColour);
                // The loop runs top-left, bottom-left, bottom-right, top-right and closes back to
                // top-left.
                GL.Begin(BeginMode.LineLoop);
                GL.Vertex2(-myWidth / 2, myDepth / 2);
                GL.Vertex2(-myWidth / 2, -myDepth / 2);
                GL.Vertex2(myWidth / 2, -myDepth / 2);
                GL.Vertex2(myWidth / 2, myDepth / 2);
                GL.End();

                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(data[0]);
            }

            GL.PopMatrix();
            GL.PopName();
            // Blending is switched off whatever its state was before this call.
            GL.Disable(EnableCap.Blend);
        }

        #endregion
    }
}
