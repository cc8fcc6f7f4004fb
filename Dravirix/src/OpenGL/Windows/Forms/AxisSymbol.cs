/*
 * Draws a small orientation symbol, a ball with one arrow along each of X, Y and Z, into the
 * bottom-left corner of the current OpenGL viewport, turned by the rotation part of the matrix
 * passed to Draw. Draw saves the viewport, matrix mode, projection and modelview matrices and
 * clear color. It then switches to a corner viewport with its own camera, draws, and puts those
 * values back, so it can run between other scene drawing. The properties only store the colors and
 * visibility read by the next Draw.
 */
using System;
using Dravirix.Math;
using System.Drawing;
using Dravirix.OpenGL.Compatibility;

namespace Dravirix.OpenGL.Windows.Forms
{
    public class AxisSymbol
    {
        private Color myArrowColorX;
        private Color myArrowColorY;
        private Color myArrowColorZ;
        private Color myBackColor;
        private Color myBallColor;
        private bool myVisibleFlag;
        /// <summary>
        /// Static, so all instances share one quadric; each constructor replaces it, and every
        /// instance then draws with the one created last.
        /// </summary>
        private static IntPtr quadObj;
        #region Constructors
        /// <summary>
        /// Defaults give X red, Y green, Z blue, a black ball on a cornflower-blue corner, visible.
        /// </summary>
        public AxisSymbol()
        {
            myArrowColorX = Color.Red;
            myArrowColorY = Color.Green;
            myArrowColorZ = Color.Blue;
            myBackColor = Color.CornflowerBlue;
            myBallColor = Color.Black;
            myVisibleFlag = true;

            quadObj = GLU.NewQuadric();
        }

        public AxisSymbol(Color arrowColorX, Color arrowColorY, Color arrowColorZ, Color ballColor, Color backColor, bool visible)
        {
            myArrowColorX = arrowColorX;
            myArrowColorY = arrowColorY;
            myArrowColorZ = arrowColorZ;
            myBallColor = ballColor;
            myBackColor = backColor;
            myVisibleFlag = visible;
            quadObj = GLU.NewQuadric();
        }
        #endregion

        #region Public Properties

        public Color BallColor
        {
            set { myBallColor = value; }
            get { return myBallColor; }

        }

        public Color BackColor
        {
            set { myBackColor = value; }
            get { return myBackColor; }

        }

        public bool Visible
        {
            set { myVisibleFlag = value; }
            get { return myVisibleFlag; }

        }

        public Color ArrowColorX
        {
            set { myArrowColorX = value; }
            get { return myArrowColorX; }
        }

        public Color ArrowColorY
        {
            set { myArrowColorY = value; }
            get { return myArrowColorY; }
        }

        public Color ArrowColorZ
        {
            set { myArrowColorZ = value; }
            get { return myArrowColorZ; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Does nothing when Visible is false. Only rotationMatrix.Rotation is used, so any
        /// translation in the matrix is ignored and the symbol stays centred in its corner.
        /// </summary>
        internal void Draw(Matrix4 rotationMatrix)
        {
            if (myVisibleFlag)
            {
                // The viewport query fills x, y, width, height, so indices 2 and 3 below are the
                // full width and height.
                int[] viewportStore = new int[4];
                int[] matrixModeStore = new int[1];
                double[] projStore = new double[16];
                double[] modelviewStore = new double[16];
                float[] colorStore = new float[4];

                // Store graphical state
                GL.GetInteger(GetPName.Viewport, viewportStore);
                GL.GetInteger(GetPName.MatrixMode, matrixModeStore);
                GL.GetDouble(GetPName.ProjectionMatrix, projStore);
                GL.GetDouble(GetPName.ModelviewMatrix, modelviewStore);
                GL.GetFloat(GetPName.ColorClearValue, colorStore);

                // Setup the Axis Symbol's viewport
                GL.Viewport(0, 0, viewportStore[2] / 6, viewportStore[3] / 6);

                // Set back color
                GL.ClearColor(myBackColor);
                // The corner is a sixth of each side by integer division: 1200x600 gives 200x100,
                // and a side under 6 pixels gives 0. Scissoring is needed because glClear ignores
                // the viewport; without it the clear would wipe the whole scene.
                GL.Enable(EnableCap.ScissorTest);

                GL.Scissor(0, 0, viewportStore[2] / 6, viewportStore[3] / 6);
                // Clearing depth too lets the symbol draw over anything the scene left in this
                // corner.
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

                GL.MatrixMode(MatrixMode.Projection);
                GL.LoadIdentity();
                // Aspect is taken from the full viewport, equal to the corner's up to rounding.
                // Near 10 and far 50 bracket the symbol: the camera is 25 from the origin and the
                // tips reach 7, so depths lie between 18 and 32.
                GL.MultMatrix(Matrix4.CreatePerspectiveFieldOfView(45, (double)viewportStore[2] / (double)viewportStore[3], 10, 50));

                GL.MatrixMode(MatrixMode.Modelview);
                GL.LoadIdentity();
                // Camera on +Z looking at the origin with +Y up; the rotation multiplied in after
                // it turns the symbol about its own centre.
                GL.MultMatrix(Matrix4.CreateLookAt((new Vector3(0.0, 0.0, 25.0)), new Vector3(0.0, 0.0, 0.0), new Vector3(0.0, 1.0, 0.0)));
                GL.MultMatrix(rotationMatrix.Rotation);

                GL.Color3(myBallColor);
                GLUT.SolidSphere(1.0, 25, 25);

                // X-Axis
                GL.Color3(myArrowColorX);
                // GLU cylinders run along +Z, so each arrow is turned onto its axis: 90° about Y
                // maps +Z to +X here, -90° about X maps it to +Y for the Y arrow, and Z needs no
                // turn. Shafts have radius 0.5 and length 5; push and pop keep each part's
                // transform from carrying into the next.
                GL.PushMatrix();
                GL.Rotate(90.0f, 0.0f, 1.0f, 0.0f);
                GLU.QuadricDrawStyle(quadObj, Compatibility.QuadricDrawStyle.Fill);
                GLU.QuadricNormal(quadObj, Compatibility.QuadricNormal.Smooth);
                GLU.QuadricOrientation(quadObj, Compatibility.QuadricOrientation.Outside);
                GLU.Cylinder(quadObj, 0.5d, 0.5d, 5.0d, 25, 25);
                GL.PopMatrix();

                // The head is a cone, base radius 1 and top 0, of length 2, moved to the shaft end
                // at 5 before the same turn, so every tip is 7 units out.
                GL.PushMatrix();
                GL.Translate(5.0f, 0.0f, 0.0f);
                GL.Rotate(90.0f, 0.0f, 1.0f, 0.0f);
                GLU.QuadricDrawStyle(quadObj, Compatibility.QuadricDrawStyle.Fill);
                GLU.QuadricNormal(quadObj, Compatibility.QuadricNormal.Smooth);
                GLU.QuadricOrientation(quadObj, Compatibility.QuadricOrientation.Outside);
                GLU.Cylinder(quadObj, 1.0d, 0.0d, 2.0d, 25, 25);
                GL.PopMatrix();

                // Y-Axis
                GL.Color3(myArrowColorY);
                GL.PushMatrix();
                GL.Rotate(-90.0f, 1.0f, 0.0f, 0.0f);
                GLU.QuadricDrawStyle(quadObj, Compatibility.QuadricDrawStyle.Fill);
                GLU.QuadricNormal(quadObj, Compatibility.QuadricNormal.Smooth);
                GLU.QuadricOrientation(quadObj, Compatibility.QuadricOrientation.Outside);
                GLU.Cylinder(quadObj, 0.5d, 0.5d, 5.0d, 25, 25);
                GL.PopMatrix();

                GL.PushMatrix();
                GL.Translate(0.0f, 5.0f, 0.0f);
                GL.Rotate(-90.0f, 1.0f, 0.0f, 0.0f);
                GLU.QuadricDrawStyle(quadObj, Compatibility.QuadricDrawStyle.Fill);
                GLU.QuadricNormal(quadObj, Compatibility.QuadricNormal.Smooth);
                GLU.QuadricOrientation(quadObj, Compatibility.QuadricOrientation.Outside);
                GLU.Cylinder(quadObj, 1.0d, 0.0d, 2.0d, 25, 25);
                GL.PopMatrix();

                // Z-Axis
                GL.Color3(myArrowColorZ);
                GL.PushMatrix();
                GLU.QuadricDrawStyle(quadObj, Compatibility.QuadricDrawStyle.Fill);
                GLU.QuadricNormal(quadObj, Compatibility.QuadricNormal.Smooth);
                GLU.QuadricOrientation(quadObj, Compatibility.QuadricOrientation.Outside);
                GLU.Cylinder(quadObj, 0.5d, 0.5d, 5.0d, 25, 25);
                GL.PopMatrix();

                GL.PushMatrix();
                GL.Translate(0.0f, 0.0f, 5.0f);
                GLU.QuadricDrawStyle(quadObj, Compatibility.QuadricDrawStyle.Fill);
                GLU.QuadricNormal(quadObj, Compatibility.QuadricNormal.Smooth);
                GLU.QuadricOrientation(quadObj, Compatibility.QuadricOrientation.Outside);
                GLU.Cylinder(quadObj, 1.0d, 0.0d, 2.0d, 25, 25);
                GL.PopMatrix();

                // Restore graphics state
                GL.MatrixMode(MatrixMode.Projection);
                GL.LoadMatrix(projStore);
                GL.MatrixMode(MatrixMode.Modelview);
                GL.LoadMatrix(modelviewStore);
                GL.Viewport(0, 0, viewportStore[2], viewportStore[3]);
                // Restored last because the two LoadMatrix steps above leave the mode set to
                // Modelview.
                GL.MatrixMode((MatrixMode)matrixModeStore[0]);
                GL.ClearColor(colorStore[0], colorStore[1], colorStore[2], colorStore[3]);
                // The test was enabled only for the corner clear; it is switched off so later
                // drawing is not clipped to the corner.
                GL.Disable(EnableCap.ScissorTest);
            }
        }
        #endregion
    }
}
