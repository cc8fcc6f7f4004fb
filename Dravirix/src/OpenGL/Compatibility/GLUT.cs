using System;

namespace Dravirix.OpenGL.Compatibility
{
	/// <summary>
	/// The GLUT shapes the controls and entities draw, drawn as GLUT draws them: spheres and cones
	/// through GLU quadrics, the torus and the box as GL quads, the teapot as evaluated Bezier
	/// patches. Each draws into the GL context current on the calling thread.
	/// </summary>
	public static class GLUT
	{
		/// <summary>
		/// The quadric shared by the sphere and cone shapes.
		/// </summary>
		private static IntPtr myQuadric;

		/// <summary>
		/// Rim, body, lid and bottom patches are mirrored in x and y; handle and spout in y only.
		/// Each patch lists 16 indices into <see cref="myTeapotPoints"/>.
		/// </summary>
		private static readonly int[,] myTeapotPatches = new int[,]
		{
			{ 102, 103, 104, 105, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 },
			{ 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27 },
			{ 24, 25, 26, 27, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40 },
			{ 96, 96, 96, 96, 97, 98, 99, 100, 101, 101, 101, 101, 0, 1, 2, 3 },
			{ 0, 1, 2, 3, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117 },
			{ 118, 118, 118, 118, 124, 122, 119, 121, 123, 126, 125, 120, 40, 39, 38, 37 },
			{ 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56 },
			{ 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 28, 65, 66, 67 },
			{ 68, 69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83 },
			{ 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90, 91, 92, 93, 94, 95 },
		};

		/// <summary>
		/// The teapot's control points (x, y, z).
		/// </summary>
		private static readonly double[,] myTeapotPoints = new double[,]
		{
			{ 0.2, 0, 2.7 }, { 0.2, -0.112, 2.7 }, { 0.112, -0.2, 2.7 }, { 0, -0.2, 2.7 },
			{ 1.3375, 0, 2.53125 }, { 1.3375, -0.749, 2.53125 }, { 0.749, -1.3375, 2.53125 }, { 0, -1.3375, 2.53125 },
			{ 1.4375, 0, 2.53125 }, { 1.4375, -0.805, 2.53125 }, { 0.805, -1.4375, 2.53125 }, { 0, -1.4375, 2.53125 },
			{ 1.5, 0, 2.4 }, { 1.5, -0.84, 2.4 }, { 0.84, -1.5, 2.4 }, { 0, -1.5, 2.4 },
			{ 1.75, 0, 1.875 }, { 1.75, -0.98, 1.875 }, { 0.98, -1.75, 1.875 }, { 0, -1.75, 1.875 },
			{ 2, 0, 1.35 }, { 2, -1.12, 1.35 }, { 1.12, -2, 1.35 }, { 0, -2, 1.35 },
			{ 2, 0, 0.9 }, { 2, -1.12, 0.9 }, { 1.12, -2, 0.9 }, { 0, -2, 0.9 },
			{ -2, 0, 0.9 }, { 2, 0, 0.45 }, { 2, -1.12, 0.45 }, { 1.12, -2, 0.45 },
			{ 0, -2, 0.45 }, { 1.5, 0, 0.225 }, { 1.5, -0.84, 0.225 }, { 0.84, -1.5, 0.225 },
			{ 0, -1.5, 0.225 }, { 1.5, 0, 0.15 }, { 1.5, -0.84, 0.15 }, { 0.84, -1.5, 0.15 },
			{ 0, -1.5, 0.15 }, { -1.6, 0, 2.025 }, { -1.6, -0.3, 2.025 }, { -1.5, -0.3, 2.25 },
			{ -1.5, 0, 2.25 }, { -2.3, 0, 2.025 }, { -2.3, -0.3, 2.025 }, { -2.5, -0.3, 2.25 },
			{ -2.5, 0, 2.25 }, { -2.7, 0, 2.025 }, { -2.7, -0.3, 2.025 }, { -3, -0.3, 2.25 },
			{ -3, 0, 2.25 }, { -2.7, 0, 1.8 }, { -2.7, -0.3, 1.8 }, { -3, -0.3, 1.8 },
			{ -3, 0, 1.8 }, { -2.7, 0, 1.575 }, { -2.7, -0.3, 1.575 }, { -3, -0.3, 1.35 },
			{ -3, 0, 1.35 }, { -2.5, 0, 1.125 }, { -2.5, -0.3, 1.125 }, { -2.65, -0.3, 0.9375 },
			{ -2.65, 0, 0.9375 }, { -2, -0.3, 0.9 }, { -1.9, -0.3, 0.6 }, { -1.9, 0, 0.6 },
			{ 1.7, 0, 1.425 }, { 1.7, -0.66, 1.425 }, { 1.7, -0.66, 0.6 }, { 1.7, 0, 0.6 },
			{ 2.6, 0, 1.425 }, { 2.6, -0.66, 1.425 }, { 3.1, -0.66, 0.825 }, { 3.1, 0, 0.825 },
			{ 2.3, 0, 2.1 }, { 2.3, -0.25, 2.1 }, { 2.4, -0.25, 2.025 }, { 2.4, 0, 2.025 },
			{ 2.7, 0, 2.4 }, { 2.7, -0.25, 2.4 }, { 3.3, -0.25, 2.4 }, { 3.3, 0, 2.4 },
			{ 2.8, 0, 2.475 }, { 2.8, -0.25, 2.475 }, { 3.525, -0.25, 2.49375 }, { 3.525, 0, 2.49375 },
			{ 2.9, 0, 2.475 }, { 2.9, -0.15, 2.475 }, { 3.45, -0.15, 2.5125 }, { 3.45, 0, 2.5125 },
			{ 2.8, 0, 2.4 }, { 2.8, -0.15, 2.4 }, { 3.2, -0.15, 2.4 }, { 3.2, 0, 2.4 },
			{ 0, 0, 3.15 }, { 0.8, 0, 3.15 }, { 0.8, -0.45, 3.15 }, { 0.45, -0.8, 3.15 },
			{ 0, -0.8, 3.15 }, { 0, 0, 2.85 }, { 1.4, 0, 2.4 }, { 1.4, -0.784, 2.4 },
			{ 0.784, -1.4, 2.4 }, { 0, -1.4, 2.4 }, { 0.4, 0, 2.55 }, { 0.4, -0.224, 2.55 },
			{ 0.224, -0.4, 2.55 }, { 0, -0.4, 2.55 }, { 1.3, 0, 2.55 }, { 1.3, -0.728, 2.55 },
			{ 0.728, -1.3, 2.55 }, { 0, -1.3, 2.55 }, { 1.3, 0, 2.4 }, { 1.3, -0.728, 2.4 },
			{ 0.728, -1.3, 2.4 }, { 0, -1.3, 2.4 }, { 0, 0, 0 }, { 1.425, -0.798, 0 },
			{ 1.5, 0, 0.075 }, { 1.425, 0, 0 }, { 0.798, -1.425, 0 }, { 0, -1.5, 0.075 },
			{ 0, -1.425, 0 }, { 1.5, -0.84, 0.075 }, { 0.84, -1.5, 0.075 },
		};

		/// <summary>
		/// Texture coordinates spread over each patch.
		/// </summary>
		private static readonly double[] myTeapotTexture = new double[] { 0, 0, 1, 0, 0, 1, 1, 1 };

		public static void SolidSphere(double radius, int slices, int stacks)
		{
			DrawQuadricSphere(radius, slices, stacks, QuadricDrawStyle.Fill);
		}

		public static void WireSphere(double radius, int slices, int stacks)
		{
			DrawQuadricSphere(radius, slices, stacks, QuadricDrawStyle.Line);
		}

		public static void SolidCone(double baseRadius, double height, int slices, int stacks)
		{
			DrawQuadricCone(baseRadius, height, slices, stacks, QuadricDrawStyle.Fill);
		}

		public static void WireCone(double baseRadius, double height, int slices, int stacks)
		{
			DrawQuadricCone(baseRadius, height, slices, stacks, QuadricDrawStyle.Line);
		}

		public static void SolidTorus(double innerRadius, double outerRadius, int sides, int rings)
		{
			Doughnut(innerRadius, outerRadius, sides, rings);
		}

		/// <summary>
		/// The solid torus drawn with polygons in line mode.
		/// </summary>
		public static void WireTorus(double innerRadius, double outerRadius, int sides, int rings)
		{
			GL.PushAttrib(AttribMask.PolygonBit);
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
			Doughnut(innerRadius, outerRadius, sides, rings);
			GL.PopAttrib();
		}

		/// <summary>
		/// A cube of the given edge length centred on the origin; faces as quads when filled,
		/// as line loops otherwise.
		/// </summary>
		public static void drawBox(double size, QuadricDrawStyle type)
		{
			double[,] normals = { { -1, 0, 0 }, { 0, 1, 0 }, { 1, 0, 0 }, { 0, -1, 0 }, { 0, 0, 1 }, { 0, 0, -1 } };
			int[,] faces = { { 0, 1, 2, 3 }, { 3, 2, 6, 7 }, { 7, 6, 5, 4 }, { 4, 5, 1, 0 }, { 5, 6, 2, 1 }, { 7, 4, 0, 3 } };
			double h = size / 2;
			BeginMode mode = type == QuadricDrawStyle.Fill ? BeginMode.Quads : BeginMode.LineLoop;

			for (int i = 5; i >= 0; i--)
			{
				GL.Begin(mode);
				GL.Normal3(normals[i, 0], normals[i, 1], normals[i, 2]);
				for (int j = 0; j < 4; j++)
				{
					// Corner v has x = +h for v >= 4, y = +h for v 2, 3, 6, 7 and z = +h for v 1, 2, 5, 6.
					int v = faces[i, j];
					GL.Vertex3(v >= 4 ? h : -h, (v & 3) >= 2 ? h : -h, (v & 3) == 1 || (v & 3) == 2 ? h : -h);
				}
				GL.End();
			}
		}

		/// <summary>
		/// The teapot, scaled, evaluated with grid steps per patch side; filled or as lines.
		/// </summary>
		public static void Teapot(int grid, double scale, QuadricDrawStyle type)
		{
			MeshMode2 mode = type == QuadricDrawStyle.Fill ? MeshMode2.Fill : MeshMode2.Line;
			double[] p = new double[48], q = new double[48], r = new double[48], s = new double[48];

			GL.PushAttrib(AttribMask.EnableBit | AttribMask.EvalBit);
			GL.Enable(EnableCap.AutoNormal);
			GL.Enable(EnableCap.Normalize);
			GL.Enable(EnableCap.Map2Vertex3);
			GL.Enable(EnableCap.Map2TextureCoord2);
			GL.PushMatrix();
			GL.Rotate(270.0, 1.0, 0.0, 0.0);
			GL.Scale(0.5 * scale, 0.5 * scale, 0.5 * scale);
			GL.Translate(0.0, 0.0, -1.5);

			for (int i = 0; i < 10; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					for (int k = 0; k < 4; k++)
					{
						for (int l = 0; l < 3; l++)
						{
							int at = (j * 4 + k) * 3 + l;
							double forward = myTeapotPoints[myTeapotPatches[i, j * 4 + k], l];
							double backward = myTeapotPoints[myTeapotPatches[i, j * 4 + (3 - k)], l];
							p[at] = forward;
							q[at] = l == 1 ? -backward : backward;
							r[at] = l == 0 ? -backward : backward;
							s[at] = l == 2 ? forward : -forward;
						}
					}
				}

				GL.Map2(MapTarget.Map2TextureCoord2, 0.0, 1.0, 2, 2, 0.0, 1.0, 4, 2, myTeapotTexture);
				GL.MapGrid2(grid, 0.0, 1.0, grid, 0.0, 1.0);
				EvaluatePatch(p, grid, mode);
				EvaluatePatch(q, grid, mode);
				// Rim, body, lid and bottom are mirrored into all four quadrants.
				if (i < 6)
				{
					EvaluatePatch(r, grid, mode);
					EvaluatePatch(s, grid, mode);
				}
			}

			GL.PopMatrix();
			GL.PopAttrib();
		}

		private static void EvaluatePatch(double[] points, int grid, MeshMode2 mode)
		{
			GL.Map2(MapTarget.Map2Vertex3, 0.0, 1.0, 3, 4, 0.0, 1.0, 12, 4, points);
			GL.EvalMesh2(mode, 0, grid, 0, grid);
		}

		private static void DrawQuadricSphere(double radius, int slices, int stacks, QuadricDrawStyle style)
		{
			IntPtr quadric = Quadric(style);
			GLU.Sphere(quadric, radius, slices, stacks);
		}

		private static void DrawQuadricCone(double baseRadius, double height, int slices, int stacks, QuadricDrawStyle style)
		{
			IntPtr quadric = Quadric(style);
			GLU.Cylinder(quadric, baseRadius, 0.0, height, slices, stacks);
		}

		private static IntPtr Quadric(QuadricDrawStyle style)
		{
			if (myQuadric == IntPtr.Zero)
				myQuadric = GLU.NewQuadric();

			GLU.QuadricDrawStyle(myQuadric, style);
			GLU.QuadricNormal(myQuadric, QuadricNormal.Smooth);
			return myQuadric;
		}

		/// <summary>
		/// A torus around the z axis as quad strips, one strip per ring.
		/// </summary>
		private static void Doughnut(double r, double R, int nsides, int rings)
		{
			double ringDelta = 2.0 * System.Math.PI / rings;
			double sideDelta = 2.0 * System.Math.PI / nsides;
			double theta = 0.0, cosTheta = 1.0, sinTheta = 0.0;

			for (int i = rings - 1; i >= 0; i--)
			{
				double theta1 = theta + ringDelta;
				double cosTheta1 = System.Math.Cos(theta1);
				double sinTheta1 = System.Math.Sin(theta1);
				double phi = 0.0;

				GL.Begin(BeginMode.QuadStrip);
				for (int j = nsides; j >= 0; j--)
				{
					phi += sideDelta;
					double cosPhi = System.Math.Cos(phi);
					double sinPhi = System.Math.Sin(phi);
					double dist = R + r * cosPhi;

					GL.Normal3(cosTheta1 * cosPhi, -sinTheta1 * cosPhi, sinPhi);
					GL.Vertex3(cosTheta1 * dist, -sinTheta1 * dist, r * sinPhi);
					GL.Normal3(cosTheta * cosPhi, -sinTheta * cosPhi, sinPhi);
					GL.Vertex3(cosTheta * dist, -sinTheta * dist, r * sinPhi);
				}
				GL.End();

				theta = theta1;
				cosTheta = cosTheta1;
				sinTheta = sinTheta1;
			}
		}
	}
}
