/*
 * Draws a GLUT torus as a selectable entity, with a solid pass, a wire pass or both, chosen by
 * DrawStyle flags. The constructors only store the location, the two radii, the side and ring
 * counts and the default appearance. DoDraw enables alpha blending, tags the draw with the
 * entity's collection index as a selection name, and applies the inherited transform and then the
 * location inside a pushed matrix. It undoes each of these before returning. The line width and
 * stipple set for the wire pass are reset at the end of that pass.
 */
using System;
using Dravirix;
using Dravirix.Math;
using System.Drawing;
using Dravirix.OpenGL;
using Dravirix.OpenGL.Compatibility;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    public class Torus : Entity
    {
        private Vector3 myLocation;
        private double myInnerRadius;
        private double myOuterRadius;
        /// <summary>
        /// Sides and rings are tessellation counts passed unchanged to both GLUT torus calls, so
        /// the solid and wire passes share one mesh resolution.
        /// </summary>
        private int mySides;
        private int myRings;
        private Color myFillColour;
        private Color myLineColour;
        private DrawStyle myDrawStyle;
        private LineStyle myLineStyle;
        private float myLineWidth;

        public Torus(Vector3 location, double innerRadius, double outerRadius, int sides, int rings)
        {
            myLocation = location;
            myInnerRadius = innerRadius;
            myOuterRadius = outerRadius;
            mySides = sides;
            myRings = rings;
            myFillColour = Color.White;
            myLineColour = Color.Black;
            myDrawStyle = DrawStyle.Fill;
            myLineStyle = LineStyle.Solid;
            myLineWidth = 1f;
        }

        public Torus(Vector3 location, double innerRadius, double outerRadius, int sides, int rings, Color fillColour) : this(location, innerRadius, outerRadius, sides, rings)
        {
            myFillColour = fillColour;
        }

        public int Rings
        {
            get { return myRings; }
            set { myRings = value; }
        }

        public int Sides
        {
            get { return mySides; }
            set { mySides = value; }
        }

        public double OuterRadius
        {
            get { return myOuterRadius; }
            set { myOuterRadius = value; }
        }

        public double InnerRadius
        {
            get { return myInnerRadius; }
            set { myInnerRadius = value; }
        }

        public Vector3 Location
        {
            get { return myLocation; }
            set { myLocation = value; }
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
                // Only parts that DoDraw will draw count: with only Fill set, a line alpha of 100
                // still returns false.
                if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill && myFillColour.A < 255) { return true; }
                if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line && myLineColour.A < 255) { return true; }
                return false;
            }
        }

        protected override void DoDraw()
        {
            if (!myVisibleFlag) { return; }
            if (myDrawStyle == DrawStyle.None) { return; }

            // Source-alpha blending lets a FillColour or LineColour with alpha below 255 appear
            // translucent; blending is disabled again at the end of DoDraw.
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            // The collection index becomes the selection name for picking; PopName below keeps the
            // name stack balanced.
            GL.PushName((uint) myParentCollection.IndexOf(this));

            GL.PushMatrix();

            GL.MultMatrix(myTransformationMatrix.ToArray());
         

            // The translation comes after the transform in call order, so vertices are moved to
            // Location first and the inherited transform then acts on the moved torus.
            GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);

            if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
            {
                GL.Color4(myFillColour);
                // WireTorus below receives the same radii, sides and rings, so the wire pass
                // outlines exactly the solid mesh.
                GLUT.SolidTorus(myInnerRadius, myOuterRadius, mySides, myRings);
            }

            if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
            {
                float[] lw = new float[1];
                // The current width is saved so it can be restored after the wire pass.
                GL.GetFloat(GetPName.LineWidth, lw); // get current line width 

                GL.LineWidth(myLineWidth);

                // Any LineStyle other than these three leaves stipple as it was until the Disable
                // after WireTorus.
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
                GLUT.WireTorus(myInnerRadius, myOuterRadius, mySides, myRings);
                // Stipple off and the width restored, so later entities start from the line state
                // that was current before this one.
                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(lw[0]);
            }

            GL.PopMatrix();
            GL.PopName();
            GL.Disable(EnableCap.Blend);
        }
    }
}
