/*
 * Draws a box as a selectable scene entity: filled, outlined, or both, depending on the draw
 * style. The constructors only store the location, size and default appearance: white fill, black
 * solid lines of width 1, fill only. All GL work happens in DoDraw. It wraps the inherited
 * transform and the location in a pushed matrix and a pushed selection name, then restores line
 * width, stipple and blending before returning. IsTransparent reports whether any part that DoDraw
 * would actually draw has alpha below 255.
 */
using System;
using Dravirix;
using Dravirix.Math;
using System.Drawing;
using Dravirix.OpenGL;
using Dravirix.OpenGL.Compatibility;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    public class Cube : Entity
    {
        private Vector3 myLocation;
        private double mySize;
        private Color myFillColour;
        private Color myLineColour;
        /// <summary>
        /// Treated as bit flags: Fill and Line are tested separately so both can be set, and None
        /// skips drawing entirely.
        /// </summary>
        private DrawStyle myDrawStyle;
        private LineStyle myLineStyle;
        private float myLineWidth;

        public Cube(Vector3 location, double size)
        {
            myLocation = location;
            mySize = size;
            myFillColour = Color.White;
            myLineColour = Color.Black;
            myDrawStyle = DrawStyle.Fill;
            myLineStyle = LineStyle.Solid;
            myLineWidth = 1f;
        }

        public Cube(Vector3 location, double size, Color fillColour) : this(location, size)
        {
            myFillColour = fillColour;
        }
        
        public Vector3 Location
        {
            get { return myLocation; }
            set { myLocation = value; }
        }
        public double Size
        {
            get { return mySize; }
            set { mySize = value; }
        }

        public override bool IsTransparent
        {
            // Only enabled parts count: with DrawStyle.Line alone and a fill alpha of 128, this
            // returns false because the fill is never drawn.
            get { if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill && myFillColour.A < 255) { return true; }
                if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line && myLineColour.A < 255) { return true; }
                return false; }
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

        protected override void DoDraw()
        {
            if (!myVisibleFlag) { return; }
            if (myDrawStyle == DrawStyle.None) { return; }

            // The entity's index in its parent collection becomes its selection name, so a hit can
            // be mapped back to this object; PopName at the end keeps the name stack balanced.
            GL.PushName((uint) myParentCollection.IndexOf(this));

            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            GL.PushMatrix();

            // Multiplying before the Translate call means vertices are moved to Location first and
            // then transformed. A rotation here therefore turns the box about the origin, not
            // about its location. PushMatrix and PopMatrix keep both from leaking into later
            // entities.
            GL.MultMatrix(myTransformationMatrix.ToArray());

            GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);

            // Fill is drawn before the outline so the lines sit on top of the faces when both
            // flags are set.
            if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
            {
                GL.Color4(myFillColour);
                GLUT.drawBox(mySize, QuadricDrawStyle.Fill);
            }

            if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
            {
                float[] lw = new float[1];
                // The current width is saved so it can be put back after the outline; otherwise
                // this cube's width would carry into whatever draws next.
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
                GLUT.drawBox(mySize, QuadricDrawStyle.Line);
                // Stipple is switched off after the outline whatever the style, so a dotted or
                // dashed setting doesn't reach later lines.
                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(lw[0]);
            }

            GL.PopMatrix();
            GL.Disable(EnableCap.Blend);

            GL.PopName();
        }
    }
}
