/*
 * Draws a sphere of radius BallSize centred on the current origin from precomputed latitude and
 * longitude tables. Triangle fans close the two poles and quad strips fill the bands between, each
 * vertex carrying a unit normal, with colors alternating black and white around the bands. Every
 * table is rebuilt on each Draw call, and the pushed matrix is popped unchanged, so the caller's
 * transform places the sphere.
 */
using System;
using Dravirix.Math;

namespace Dravirix.OpenGL.Windows.Forms
{
    public class OriginSymbol
    {
        private bool myVisibleFlag;
        private int mySize;
        #region Constructors
        public OriginSymbol()
        {
            myVisibleFlag = true;
            mySize = 1;
        }

        public OriginSymbol(int size, bool visible)
        {
            myVisibleFlag = visible;
            mySize = size;
        }
        #endregion

        #region Public Properties

        public int BallSize
        {
            get { return mySize; }
            set { mySize = value; }
        }

        public bool Visible
        {
            get { return myVisibleFlag; }
            set { myVisibleFlag = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns at once when not visible; a negative BallSize throws before any geometry is
        /// emitted.
        /// </summary>
        internal void Draw(Matrix4 rotationMatrix)
        {   // Draw an Origin Symbol sphere

            if (!myVisibleFlag)
            {
                return;
            }
            GL.PushMatrix();

            int Bands = 240;	// number of lines of lattitude and longitude.
            int iLatitudeBands = 20, iLongitudeBands = 20; // numberof horizontal bands
            int size = mySize;
            int i, j;
            // Tables hold Bands entries, and the loops write index iLongitudeBands and
            // iLatitudeBands themselves, so both counts must stay below Bands, which the clamps
            // below ensure.
            double[] sint1 = new double[Bands];
            double[] cost1 = new double[Bands];
            double[] sint2 = new double[Bands];
            double[] cost2 = new double[Bands];
            double[] stheta = new double[Bands];
            double[] zz1 = new double[Bands];
            double[] cphi = new double[Bands];
            double[] cphi2 = new double[Bands];
            double[] sphi = new double[Bands];
            double[] sphi2 = new double[Bands];
            double[] sint3 = new double[Bands];
            double[] cost3 = new double[Bands];

            double angle;
            double zz, zz2, r;
            double ss = 0, dzz = 0, dss = 0, rs = 0;
            double czsphi = 0;

            // Don't allow iLongitudeBands >= Bands
            if (iLatitudeBands >= Bands)
            {
                iLatitudeBands = Bands - 1;
            }
            if (iLongitudeBands >= Bands)
            {
                iLongitudeBands = Bands - 1;
            }

            // size is an int, so only negative sizes are rejected here; zero passes and collapses
            // every vertex to the origin.
            if (iLongitudeBands < 2 || iLatitudeBands < 1 || size < 0.0)
            {
                throw new Exception("Invlaid parameter");
            }

            bool NORMALS = true;
            bool WRITE_PALETTE = false;

            // Longitude steps by 2π/iLongitudeBands, 18° for 20 bands, so i=5 gives 90°, sine 1,
            // cosine 0. The normal tables copy these because on a sphere the normal points along
            // the vertex direction.
            for (i = 0; i < iLongitudeBands; i++)
            {
                angle = 2 * System.Math.PI * i / iLongitudeBands;
                sint1[i] = System.Math.Sin(angle);
                cost1[i] = System.Math.Cos(angle);

                if (NORMALS)
                {
                    sint2[i] = sint1[i];
                    cost2[i] = cost1[i];
                }
            }

            /* Pre-compute z values */
            for (j = 0; j <= iLatitudeBands; ++j)
            {
                // Latitude runs from 0 at the +Z pole to π at the -Z pole in steps of
                // π/iLatitudeBands (9° for 20), giving each ring height size·cos and radius
                // size·sin; size 1 and j=10 give height 0, radius 1.
                angle = System.Math.PI * j / iLatitudeBands;

                if (NORMALS)
                {
                    sphi[j] = System.Math.Sin(angle);
                    cphi[j] = System.Math.Cos(angle);
                }
                zz = size * System.Math.Cos(angle);
                zz1[j] = zz;

                r = size * System.Math.Sin(angle);
                stheta[j] = r;
            }
            // Pole radii are set to exactly 0, since sin(π) in floating point is not.
            stheta[0] = 0.0; stheta[iLatitudeBands] = 0.0;

            if (WRITE_PALETTE)
            {
                for (i = 0; i < iLongitudeBands; i++)
                {
                    angle = 2 * System.Math.PI * (i - 0.5) / iLongitudeBands;
                    sint3[i] = System.Math.Sin(angle);
                    cost3[i] = System.Math.Cos(angle);
                }
                /* Pre-compute z values */
                for (j = 0; j <= iLatitudeBands; ++j)
                {
                    angle = System.Math.PI * (j - 0.5) / iLatitudeBands;
                    sphi2[j] = System.Math.Sin(angle);
                    cphi2[j] = System.Math.Cos(angle);
                }
            }

            // Slot iLongitudeBands repeats slot 0 so loops running j up to iLongitudeBands
            // inclusive end on their starting point and close each ring.
            sint1[iLongitudeBands] = sint1[0];
            cost1[iLongitudeBands] = cost1[0];
            if (NORMALS)
            {
                sint2[iLongitudeBands] = sint2[0];
                cost2[iLongitudeBands] = cost2[0];
            }
            if (WRITE_PALETTE)
            {
                sint3[iLongitudeBands] = sint3[0];
                cost3[iLongitudeBands] = cost3[0];
            }

            // Rings 0 and iLatitudeBands are the poles, drawn by the fans, so the strips cover
            // only the rings between.
            int bot_i = 1;
            int top_i = iLatitudeBands - 1;
            // Top of the sphere
            rs = stheta[1];
            zz = zz1[1];
            ss = sphi[1];
            czsphi = cphi[1];
            // The top fan's centre is the +Z pole and its rim is ring 1; each normal is (sin
            // long·sin lat, cos long·sin lat, cos lat), the vertex position divided by size.
            // Walking j downward winds the fan counter-clockwise seen from outside.
            GL.Normal3(sint2[0] * sphi[0], cost2[0] * sphi[0], cphi[0]);	// should be = (0,0,1)
            GL.Begin(BeginMode.TriangleFan);
            GL.Color3(System.Drawing.Color.Black);
            GL.Vertex3(0.0, 0.0, size);

            for (j = iLongitudeBands; j >= 0; j--)
            {
                GL.Normal3(sint2[j] * ss, cost2[j] * ss, czsphi);
                GL.Vertex3((rs * sint1[j]), (rs * cost1[j]), zz);
            }

            GL.End();

            // Bottom of the sphere
            r = stheta[iLatitudeBands - 1];
            zz = zz1[iLatitudeBands - 1];
            ss = sphi[iLatitudeBands - 1];
            czsphi = cphi[iLatitudeBands - 1];

            // The bottom fan mirrors the top with centre at the -Z pole and rim at ring
            // iLatitudeBands-1, walked upward in j so it too winds counter-clockwise from outside.
            // It sets no color and inherits the black set in the top fan.
            GL.Normal3(sint2[iLatitudeBands] * sphi[iLatitudeBands], cost2[iLatitudeBands] * sphi[iLatitudeBands], cphi[iLatitudeBands]);
            GL.Begin(BeginMode.TriangleFan);
            GL.Vertex3(0.0, 0.0, -size);


            for (j = 0; j <= iLongitudeBands; ++j)
            {
                GL.Normal3(sint2[j] * ss, cost2[j] * ss, czsphi);
                GL.Vertex3((r * sint1[j]), (r * cost1[j]), zz);
            }
            GL.End();

            // Rest of the sphere
            for (i = bot_i; i < top_i; i++)
            {

                // Pass i joins ring i to ring i+1; with 20 latitude bands i runs 1 to 18, spanning
                // rings 1 through 19.
                zz2 = zz1[i];
                zz = zz1[i + 1];
                rs = stheta[i + 1];
                r = stheta[i];

                ss = sphi[i + 1];
                dss = sphi[i];

                czsphi = cphi[i + 1];
                dzz = cphi[i];

                // can bunch the triangles together by having a quad strip around the circumference (1 loop instead of 2 loops)

                GL.Begin(BeginMode.QuadStrip);
                // Each column emits the ring i+1 vertex, then the ring i vertex, each with its own
                // normal. Color follows j's parity and restarts at black in every band.
                for (j = 0; j <= iLongitudeBands; ++j)
                {
                    // Use checkboard grid colormap (alternating black/white checkboard)
                    if (j % 2 == 0)
                    {
                        GL.Color3(System.Drawing.Color.Black);
                    }
                    else
                    {
                        GL.Color3(System.Drawing.Color.White);
                    }
                    GL.Normal3(sint2[j] * ss, cost2[j] * ss, czsphi);
                    GL.Vertex3(rs * sint1[j], rs * cost1[j], zz);

                    GL.Normal3(sint2[j] * dss, cost2[j] * dss, dzz);
                    GL.Vertex3(r * sint1[j], r * cost1[j], zz2);
                }
                GL.End();
            }
            GL.PopMatrix();
        }
        #endregion
    }
}
