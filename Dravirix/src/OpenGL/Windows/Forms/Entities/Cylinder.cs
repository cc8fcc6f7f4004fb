/*
 * Draws a GLU cylinder of a given radius and height as a selectable entity, filled, wireframe or
 * both. One constructor pair takes a base point and a height. The other pair takes two end points,
 * uses their distance as the height and rotates the entity so that the GLU cylinder's axis, built
 * along +Z from the local origin, is turned toward the line from start to end. Every instance
 * shares one static GLU quadric, which DoDraw reconfigures before each GLU.Cylinder call.
 * IsTransparent looks only at the fill colour.
 */
using System;
using Dravirix;
using Dravirix.Math;
using System.Drawing;
using Dravirix.OpenGL;
using Dravirix.OpenGL.Compatibility;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    public class Cylinder : Entity
    {
        private Vector3 myLocation;
        private double myRadius;
        private double myHeight;
        /// <summary>
        /// Used in DoDraw both as the number of slices around the axis and as the number of stacks
        /// along it.
        /// </summary>
        private int mySlices;
        private Color myFillColour;
        private Color myLineColour;
        private DrawStyle myDrawStyle;
        private LineStyle myLineStyle;
        private float myLineWidth;
        /// <summary>
        /// Static, so shared by every Cylinder; each constructor call replaces it with a new
        /// quadric from GLU.NewQuadric.
        /// </summary>
        private static IntPtr quadObj;

        public Cylinder(Vector3 start, double radius, double height)
        {
            myLocation = start;
            myRadius = radius;
            myHeight = height;
            mySlices = 20;
            myFillColour = Color.White;
            myLineColour = Color.Black;
            myDrawStyle = DrawStyle.Fill;
            myLineStyle = LineStyle.Solid;
            myLineWidth = 1f;

            quadObj = GLU.NewQuadric();
        }

        public Cylinder(Vector3 start, double radius, double height, Color fillColour) : this(start, radius, height)
        {
            myFillColour = fillColour;
        }

        /// <summary>
        /// Chains with the start-end distance as the height, then rotates about the cross product
        /// of Z and the line. Example: start (0,0,0) and end (0,3,0) give height 3, axis Z×(0,3,0)
        /// = (-3,0,0) and angle acos(0/3) = 90 degrees, passed to Rotate with start as the last
        /// argument.
        /// </summary>
        public Cylinder(Vector3 start, Vector3 end, double radius) : this(start, radius, Vector3.Distance(start, end))
        {
            // rotate the entire cylinder so it meets from start to end
            Vector3 z = new Vector3(0, 0, 1);
            Vector3 line = end - start;
            Vector3 lineZ = Vector3.Cross(z, line);
            // When the line is parallel to Z, the cross product is zero and can't serve as an
            // axis, so X is used instead. For a line (0,0,-2) the angle below is acos(-1) = 180
            // degrees; for a line along +Z it is 0.
            if (lineZ.Length() == 0) { lineZ = new Vector3(1, 0, 0); }
            // The dot product over the line's length is the cosine of the angle between Z and the
            // line, converted from radians to degrees.
            double lineZOmega = (180 / System.Math.PI) * System.Math.Acos(Vector3.Dot(z, line) / line.Length());
            Rotate(lineZOmega, lineZ.X, lineZ.Y, lineZ.Z, start);
        }

        public Cylinder(Vector3 start, Vector3 end, double radius, Color fillColour) : this(start, end, radius)
        {
            myFillColour = fillColour;
        }

        public Vector3 Location
        {
            get { return myLocation; }
            set { myLocation = value; }
        }

        public int Slices
        {
            get { return mySlices; }
            set { mySlices = value; }
        }

        public double Radius
        {
            get { return myRadius; }
            set { myRadius = value; }
        }

        public double Height
        {
            get { return myHeight; }
            set { myHeight = value; }
        }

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

        public Color LineColour
        {
            get { return myLineColour; }
            set { myLineColour = value; }
        }

        public Color FillColour
        {
            get { return myFillColour; }
            set { myFillColour = value; }
        }

        public override bool IsTransparent
        {
            get
            {
                // Only the fill alpha is checked, even when DrawStyle includes Line, so a
                // translucent line colour over an opaque fill reports false.
                if (myFillColour.A < 255) { return true; }
               return false;
            }
        }

        protected override void DoDraw()
        {
            if (!myVisibleFlag) { return; }
            if (myDrawStyle == DrawStyle.None) { return; }

            // The collection index is the selection name, popped again after drawing.
            GL.PushName((uint) myParentCollection.IndexOf(this));

            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            GL.PushMatrix();

            // The inherited transform is multiplied before the translation, so it acts on the
            // cylinder after it has been moved to Location.
            GL.MultMatrix(myTransformationMatrix.ToArray());

            GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);

            if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
            {
                GL.Color4(myFillColour);
                // Quadric state is set right before each GLU.Cylinder call because the same shared
                // quadric is switched to Line in the wire pass below.
                GLU.QuadricDrawStyle(quadObj, QuadricDrawStyle.Fill);
                GLU.QuadricNormal(quadObj, QuadricNormal.Smooth);
                GLU.QuadricOrientation(quadObj, QuadricOrientation.Outside);
                // Base and top radius are both myRadius, and mySlices serves as both slices and
                // stacks: the default of 20 gives 20 segments around and 20 along the height.
                GLU.Cylinder(quadObj, myRadius, myRadius, myHeight, mySlices, mySlices);
            }

            if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
            {
                float[] lw = new float[1];
                // The current width is saved and restored after the wire pass, so this cylinder's
                // width doesn't carry into later drawing.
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
                
                // With the Line draw style, GLU draws the same mesh as lines, so the outline
                // follows the slice and stack edges of the filled surface.
                GLU.QuadricDrawStyle(quadObj, QuadricDrawStyle.Line);
                GLU.QuadricNormal(quadObj, QuadricNormal.Smooth);
                GLU.QuadricOrientation(quadObj, QuadricOrientation.Outside);
                GLU.Cylinder(quadObj, myRadius, myRadius, myHeight, mySlices, mySlices);
                // Stipple off and the saved width restored, leaving line state as it was before
                // the wire pass.
                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(lw[0]);
            }

            GL.PopMatrix();
            GL.Disable(EnableCap.Blend);
            GL.PopName();
        }
    }
}
