using System;
using System.Drawing;
using Dravirix;
using Dravirix.Math;
using Dravirix.OpenGL;
using Dravirix.OpenGL.Compatibility;
namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    /// <summary>
    /// Flat rectangle centred on its location and drawn in its local X-Y plane. A local rotation
    /// matrix tilts it into place when it is built from four corner points.
    /// </summary>
    public class Rectangle : Entity
    {
        private Vector3 myLocation;
        private double myWidth;
        private double myDepth;
        private Color myFillColour;
        private Color myLineColour;
        private DrawStyle myDrawStyle;
        private LineStyle myLineStyle;
        private float myLineWidth;
        private bool myAlwaysFaceCameraFlag;

        private Matrix4 myLocalRotationMatrix;

        /// <summary>
        /// Builds an axis-aligned rectangle centred on location. Width runs along X and depth along
        /// Y, and the local rotation is identity.
        /// </summary>
        public Rectangle(Vector3 location, double width, double depth)
        {
            myLocation = location;
            myWidth = width;
            myDepth = depth;
            myFillColour = Color.White;
            myLineColour = Color.Black;
            myDrawStyle = DrawStyle.Fill;
            myLineStyle = LineStyle.Solid;
            myLineWidth = 1f;
            myAlwaysFaceCameraFlag = false;
            myLocalRotationMatrix = Matrix4.Identity;
        }

        public Rectangle(Vector3 location, double width, double depth, Color fillColour) : this(location, width, depth)
        {
            myFillColour = fillColour;
        }
        
        /// <summary>
        /// Corners must be given in order round the rectangle: top-left, top-right, bottom-right,
        /// bottom-left. Opposite sides must match and the corner must be square, each within
        /// 0.00001, or an Exception is thrown.
        /// </summary>
        public Rectangle(Vector3 topLeft, Vector3 topRight, Vector3 bottomRight, Vector3 bottomLeft)
        {
            // make sure all points create a rectangle
            Vector3 top = topLeft - topRight;
            Vector3 right = topRight - bottomRight;
            Vector3 left = topLeft - bottomLeft;
            Vector3 bottom = bottomLeft - bottomRight;

            // Top and bottom are both measured right to left, so on a true rectangle their
            // difference is the zero vector.
            if (System.Math.Abs((top - bottom).Length()) > 0.00001)
                throw new Exception("Points must form a rectangle");

            if (System.Math.Abs((right - left).Length()) > 0.00001)
                throw new Exception("Points must form a rectangle");

            // A zero dot product means the top and right sides meet at a right angle.
            if (System.Math.Abs(Vector3.Dot(top, right)) > 0.00001)
                throw new Exception("Points must form a rectangle");

            // rotate the entire rectangle so the the left border lies on the Y axis
            Vector3 leftBorder = topLeft - bottomLeft;                          // the left border of the rectangle
            Vector3 yAxis = new Vector3(0, 1, 0);                               // the Y axis
            Vector3 borderYCross = Vector3.Cross(yAxis, leftBorder);            // the cross of vector left border and Y axis
            // Acos gives 0 to pi radians. A zero-length left border divides by zero here and
            // yields NaN.
            double borderYOmega = System.Math.Acos(Vector3.Dot(yAxis, leftBorder) / leftBorder.Length());    // the angle between the left border of the rectangle and the y axis
            borderYOmega = (180 / System.Math.PI) * borderYOmega;               // convert to degrees
            // Angles are handed to CreateFromAxisAngle in degrees, with the sign negated so the
            // border is turned onto the axis, not away from it.
            Matrix4 xyRectRotateMatrix = Matrix4.CreateFromAxisAngle(borderYCross, -borderYOmega);

            // transform each point by the rotation matrix
            Vector3 xyTopLeft = Vector3.Transform(topLeft, xyRectRotateMatrix);
            Vector3 xyTopRight = Vector3.Transform(topRight, xyRectRotateMatrix);
            Vector3 xyBottomRight = Vector3.Transform(bottomRight, xyRectRotateMatrix);
            Vector3 xyBottomLeft = Vector3.Transform(bottomLeft, xyRectRotateMatrix);

            // determine the projected rectangle's width as the Z==0 plane
            // rotate the entire rectangle projection along the x axis so it is perpendicular to the Z==0 plane
            // the rectangle should now lie in the X-Y plane

            Vector3 topBorder = xyTopRight - xyTopLeft;                         // the top border of the rotated rectangle 
            Vector3 xAxis = new Vector3(1, 0, 0);                               // the X axis
            Vector3 borderXCross = Vector3.Cross(xAxis, topBorder);             // the cross of the top border, and the X axis
            // The left border already lies on Y, so only the top border's tilt from X remains.
            // Turning about their cross product brings the rectangle into a plane of constant Z.
            double borderXOmega = System.Math.Acos(Vector3.Dot(xAxis, topBorder) / topBorder.Length());  // the angle between the top border of the rectangle and the x axis
            borderXOmega = (180 / System.Math.PI) * borderXOmega;               // in degrees
            Matrix4 xzRectRotateMatrix = Matrix4.CreateFromAxisAngle(borderXCross, -borderXOmega);

            Vector3 xzTopLeft = Vector3.Transform(xyTopLeft, xzRectRotateMatrix);
            Vector3 xzTopRight = Vector3.Transform(xyTopRight, xzRectRotateMatrix);
            
            Vector3 xzBottomRight = Vector3.Transform(xyBottomRight, xzRectRotateMatrix);
            Vector3 xzBottomLeft = Vector3.Transform(xyBottomLeft, xzRectRotateMatrix);

            // Centre of the flattened rectangle, e.g. X from 0 to 2 and Y from 0 to 1 gives (1,
            // 0.5, z).
            Vector3 xzRectMositions = new Vector3(xzTopLeft.X + (xzTopRight.X - xzTopLeft.X) / 2.0, xzBottomLeft.Y + (xzTopLeft.Y - xzBottomLeft.Y) / 2.0, xzTopLeft.Z);

            // Applies both turns with the positive angles to carry the flattened centre back into
            // the original orientation.
            Matrix4 mxRot = Matrix4.CreateFromAxisAngle(borderYCross, borderYOmega) * Matrix4.CreateFromAxisAngle(borderXCross, borderXOmega);
            Vector3 mx = Vector3.Transform(xzRectMositions, mxRot);





            // Location becomes the centre found above.
            myLocation = mx;
            myLocalRotationMatrix = Matrix4.Identity;


            // Translate, rotate, translate back: the net effect is a rotation about the centre mx,
            // so the location itself stays put.
            myLocalRotationMatrix *= Matrix4.CreateTranslation(mx.X, mx.Y, mx.Z);

            myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(borderYCross.X, borderYCross.Y, borderYCross.Z), borderYOmega); // stupid direction of angle....
            myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(borderXCross.X, borderXCross.Y, borderXCross.Z), borderXOmega); // stupid direction of angle....



            myLocalRotationMatrix *= Matrix4.CreateTranslation(-mx.X, -mx.Y, -mx.Z); 

            // Width and depth are measured after flattening, so they are the true side lengths.
            // They are positive only when the corners follow the stated order.
            myWidth = xzTopRight.X - xzTopLeft.X;
            myDepth = xzTopLeft.Y - xzBottomLeft.Y;
            myFillColour = Color.White;
            myLineColour = Color.Black;
            myDrawStyle = DrawStyle.Fill;
            myLineStyle = LineStyle.Solid;
            myLineWidth = 1f;
            myAlwaysFaceCameraFlag = false;
        }

        /// <summary>
        /// Same calculation as the four-point constructor, applied to an existing rectangle.
        /// Colours and styles are left unchanged. The same corner order and the same exceptions
        /// apply.
        /// </summary>
        public void SetLocation(Vector3 topLeft, Vector3 topRight, Vector3 bottomRight, Vector3 bottomLeft)
        {
            // make sure all points create a rectangle
            Vector3 top = topLeft - topRight;
            Vector3 right = topRight - bottomRight;
            Vector3 left = topLeft - bottomLeft;
            Vector3 bottom = bottomLeft - bottomRight;

            if (System.Math.Abs((top - bottom).Length()) > 0.00001)
                throw new Exception("Points must form a rectangle");

            if (System.Math.Abs((right - left).Length()) > 0.00001)
                throw new Exception("Points must form a rectangle");

            if (System.Math.Abs(Vector3.Dot(top, right)) > 0.00001)
                throw new Exception("Points must form a rectangle");

            // rotate the entire rectangle so the the left border lies on the Y axis
            Vector3 leftBorder = topLeft - bottomLeft;                          // the left border of the rectangle
            Vector3 yAxis = new Vector3(0, 1, 0);                               // the Y axis
            Vector3 borderYCross = Vector3.Cross(yAxis, leftBorder);            // the cross of vector left border and Y axis
            double borderYOmega = System.Math.Acos(Vector3.Dot(yAxis, leftBorder) / leftBorder.Length());    // the angle between the left border of the rectangle and the y axis
            borderYOmega = (180 / System.Math.PI) * borderYOmega;               // convert to degrees
            Matrix4 xyRectRotateMatrix = Matrix4.CreateFromAxisAngle(borderYCross, -borderYOmega);

            // transform each point by the rotation matrix
            Vector3 xyTopLeft = Vector3.Transform(topLeft, xyRectRotateMatrix);
            Vector3 xyTopRight = Vector3.Transform(topRight, xyRectRotateMatrix);
            Vector3 xyBottomRight = Vector3.Transform(bottomRight, xyRectRotateMatrix);
            Vector3 xyBottomLeft = Vector3.Transform(bottomLeft, xyRectRotateMatrix);

            // determine the projected rectangle's width as the Z==0 plane
            // rotate the entire rectangle projection along the x axis so it is perpendicular to the Z==0 plane
            // the rectangle should now lie in the X-Y plane

            Vector3 topBorder = xyTopRight - xyTopLeft;                         // the top border of the rotated rectangle 
            Vector3 xAxis = new Vector3(1, 0, 0);                               // the X axis
            Vector3 borderXCross = Vector3.Cross(xAxis, topBorder);             // the cross of the top border, and the X axis
            double borderXOmega = System.Math.Acos(Vector3.Dot(xAxis, topBorder) / topBorder.Length());  // the angle between the top border of the rectangle and the x axis
            borderXOmega = (180 / System.Math.PI) * borderXOmega;               // in degrees
            Matrix4 xzRectRotateMatrix = Matrix4.CreateFromAxisAngle(borderXCross, -borderXOmega);

            Vector3 xzTopLeft = Vector3.Transform(xyTopLeft, xzRectRotateMatrix);
            Vector3 xzTopRight = Vector3.Transform(xyTopRight, xzRectRotateMatrix);

            Vector3 xzBottomRight = Vector3.Transform(xyBottomRight, xzRectRotateMatrix);
            Vector3 xzBottomLeft = Vector3.Transform(xyBottomLeft, xzRectRotateMatrix);

            Vector3 xzRectMositions = new Vector3(xzTopLeft.X + (xzTopRight.X - xzTopLeft.X) / 2.0, xzBottomLeft.Y + (xzTopLeft.Y - xzBottomLeft.Y) / 2.0, xzTopLeft.Z);

            Matrix4 mxRot = Matrix4.CreateFromAxisAngle(borderYCross, borderYOmega) * Matrix4.CreateFromAxisAngle(borderXCross, borderXOmega);
            Vector3 mx = Vector3.Transform(xzRectMositions, mxRot);

            myLocation = mx;
            // Reset first, so a previous placement does not build up in the matrix.
            myLocalRotationMatrix = Matrix4.Identity;

            myLocalRotationMatrix *= Matrix4.CreateTranslation(mx.X, mx.Y, mx.Z);

            myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(borderYCross.X, borderYCross.Y, borderYCross.Z), borderYOmega); // stupid direction of angle....
            myLocalRotationMatrix *= Matrix4.CreateFromAxisAngle(new Vector3(borderXCross.X, borderXCross.Y, borderXCross.Z), borderXOmega); // stupid direction of angle....

            myLocalRotationMatrix *= Matrix4.CreateTranslation(-mx.X, -mx.Y, -mx.Z);

            myWidth = xzTopRight.X - xzTopLeft.X;
            myDepth = xzTopLeft.Y - xzBottomLeft.Y;
        }

        public bool AlwaysFaceCamera
        {
            get { return myAlwaysFaceCameraFlag; }
            set { myAlwaysFaceCameraFlag = value; }
        }

        public Vector3 Location
        {
            get { return myLocation; }
            set { myLocation = value; }
        }

        public double Width
        {
            get { return myWidth; }
            set { myWidth = value; }
        }
        public double Depth
        {
            get { return myDepth; }
            set { myDepth = value; }
        }

        public DrawStyle DrawStyle
        {
            get { return myDrawStyle; }
            set { myDrawStyle = value; }
        }

        public float LineWidth
        {
            get { return myLineWidth; }
            set { myLineWidth = value; }
        }

        public LineStyle LineStyle
        {
            get { return myLineStyle; }
            set { myLineStyle = value; }
        }

        public Color FillColour
        {
            get { return myFillColour; }
            set { myFillColour = value; }
        }

        public Color LineColour
        {
            get { return myLineColour; }
            set { myLineColour = value; }
        }

        /// <summary>
        /// Transparent only when a part that is actually drawn has alpha below 255. A see-through
        /// line colour is ignored while lines are off.
        /// </summary>
        public override bool IsTransparent
        {
            get { if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill && myFillColour.A < 255) { return true; }
                if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line && myLineColour.A < 255) { return true; } 
                return false; }
        }

        /// <summary>
        /// Draws nothing while hidden or with DrawStyle.None. The matrix and name pushes below must
        /// be matched by the pops at the end.
        /// </summary>
        protected override void DoDraw()
        {
            if (!myVisibleFlag) { return; }
            if (myDrawStyle == DrawStyle.None) { return; }

            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // The index in the parent collection is the selection name, so picking resolves to
            // this entity by position in that list.
            GL.PushName((uint) myParentCollection.IndexOf(this));

            GL.PushMatrix();

            
            // Order is entity transform, then local rotation, then the location translate, so the
            // rectangle turns about its centre before being placed.
            GL.MultMatrix(myTransformationMatrix.ToArray());

            GL.MultMatrix(myLocalRotationMatrix);            

            GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);

            // Takes the rotation part of the current modelview and multiplies by its inverse. This
            // cancels the view rotation so the rectangle stays square to the viewer.
            if (myAlwaysFaceCameraFlag)
            {
                double[] mat = new double[16];
                GL.GetDouble(GetPName.ModelviewMatrix, mat);
                Matrix4 inverseRotate = new Matrix4(mat);
                inverseRotate = inverseRotate.Rotation;
                inverseRotate = Matrix4.Invert(inverseRotate);
                GL.MultMatrix(inverseRotate);
            }

            // Fill is drawn before the outline so the outline is painted over it.
            if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
            {
                GL.Color4(myFillColour);
                GL.Rect(-myWidth / 2, myDepth / 2, myWidth / 2, -myDepth / 2);
            }

            if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
            {
                float[] lw = new float[1];
                // The global line width is saved and restored after the outline, so later entities
                // are not drawn at this width.
                GL.GetFloat(GetPName.LineWidth, lw); // get current line width 

                GL.LineWidth(myLineWidth);

                if (myLineStyle == LineStyle.Solid)
                {
                    GL.Disable(EnableCap.LineStipple);
                }
                else if (myLineStyle == LineStyle.Dotted)
                {
                    GL.LineStipple(1, (short)0x0101); // dotted
                    GL.Enable(EnableCap.LineStipple);
                }
                else if (myLineStyle == LineStyle.Dashed)
                {
                    GL.LineStipple(1, (short)0x00FF); // dashed
                    GL.Enable(EnableCap.LineStipple);
                }

                GL.Color4(myLineColour);
                // Corners go in order round the rectangle so the loop draws its border, not a
                // crossing line.
                GL.Begin(BeginMode.LineLoop);

                GL.Color4(myLineColour);
                GL.Vertex2(-myWidth / 2, myDepth / 2);
                GL.Vertex2(-myWidth / 2, -myDepth / 2);
                GL.Vertex2(myWidth / 2, -myDepth / 2);
                GL.Vertex2(myWidth / 2, myDepth / 2);

                GL.End();
                // Stipple is switched off again so the pattern does not carry over to other
                // drawing.
                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(lw[0]);

            }

            GL.PopMatrix();
            GL.PopName();
            GL.Disable(EnableCap.Blend);
        }
    }
}
