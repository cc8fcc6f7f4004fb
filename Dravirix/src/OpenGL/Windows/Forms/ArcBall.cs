using Dravirix.Math;
using System;
using System.Drawing;

namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// Converts a mouse drag inside a viewport into a rotation quaternion using a trackball
    /// mapping.
    /// </summary>
    public static class ArcBall
    {
        public static Quaternion Drag(double width, double height, Point start, Point end)
        {
            double Epsilon = 0.00001;

            // Adjust / translate the mouse coordinates to the space of the mouse.
            double AdjustWidth = 1.0 / ((width - 1.0) * 0.5);
            // Scales pixels so that 0 maps to -1 and height - 1 maps to +1; for a height of 201
            // the factor is 1 / 100.
            double AdjustHeight = 1.0 / ((height - 1.0) * 0.5);

            // Map the mouse coordinates to a sphere and then find the vector between the two.
            Vector3 v0 = MapToSphere(start, AdjustWidth, AdjustHeight);
            Vector3 v1 = MapToSphere(end, AdjustWidth, AdjustHeight);

            // Find the perpendicular vector between the two mapped coordinates
            Vector3 Perp = Vector3.Cross(v0, v1);

            Quaternion Result;
            // When the start and end points map to nearly the same or opposite directions, the
            // cross product is almost zero and a rotation axis cannot be formed.
            if (Perp.Length() > Epsilon)
            {
                // The axis is the cross product and the scalar part is the dot product, so the
                // quaternion is not normalised; for unit vectors it encodes twice the angle
                // between them.
                Result = new Quaternion(Perp.X, Perp.Y, Perp.Z, Vector3.Dot(v0, v1));
            }
            else
            {
                // An all-zero quaternion is returned rather than identity, so callers must handle
                // a zero-length result.
                Result = new Quaternion(0.0, 0.0, 0.0, 0.0);
            }

            // Return the results.
            return Result;
        }

        /// <summary>
        /// Maps the point c for the mouse coordinates onto the sphere object.
        /// w and h represent width and height of the viewport.
        /// </summary>
        /// <param name="NewPt">mouse point.</param>
        /// <param name="AdjustWidth">new width with the translation values.</param>
        /// <param name="AdjustHeight">new height with the translation values.</param>
        /// <returns>a vector of where the new point falls onto a sphere.</returns>
        private static Vector3 MapToSphere(Point NewPt, double AdjustWidth, double AdjustHeight)
        {
            Vector3 V;
            PointF TempPt = (PointF)NewPt;

            // Adjust the point to match the mapped area around the sphere.
            TempPt.X = (float)((TempPt.X * AdjustWidth) - 1.0);
            // Screen Y grows downward, so it is flipped to make upward drags positive.
            TempPt.Y = (float)(1.0 - (TempPt.Y * AdjustHeight));

            // Find the length of the vector to the point from the center.
            double Length = (TempPt.X * TempPt.X) + (TempPt.Y * TempPt.Y);

            // Check to see if the point is close to the center or off to the side.
            if (Length > 1.0)
            {
                // Point is on the side; use relative points on the radius line to
                // find the corresponding point on the sphere.
                double norm = 1.0 / System.Math.Sqrt(Length);
                // Points outside the unit circle are pulled onto its rim with z = 0, so dragging
                // past the edge gives rotation about the view axis.
                V = new Vector3(TempPt.X * norm, TempPt.Y * norm, 0.0);
            }
            else
            {
                // Inside the circle the point is lifted onto the unit sphere; for x = 0.6 and y =
                // 0 the z value is 0.8.
                V = new Vector3((double)TempPt.X, (double)TempPt.Y, System.Math.Sqrt(1.0 - Length));
            }

            return V;
        }
    }
}
