using System;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using Dravirix.Math;

namespace Dravirix.Tests
{
	/// <summary>
	/// Tests the 3D maths the OpenGL control rests on against OpenGL's and GLU's own formulas.
	/// </summary>
	[TestClass]
	public class Math3DTests
	{
		/// <summary>
		/// Asserts that a transformed point lies at (x, y, z).
		/// </summary>
		private static void AssertPoint(double x, double y, double z, Vector3 actual)
		{
			Assert.AreEqual(x, actual.X, 1e-9, "X");
			Assert.AreEqual(y, actual.Y, 1e-9, "Y");
			Assert.AreEqual(z, actual.Z, 1e-9, "Z");
		}

		/// <summary>
		/// Asserts that two matrices agree element by element.
		/// </summary>
		private static void AssertMatrix(Matrix4 expected, Matrix4 actual)
		{
			double[] e = expected.ToArray();
			double[] a = actual.ToArray();
			for (int i = 0; i < 16; i++)
				Assert.AreEqual(e[i], a[i], 1e-9, "element " + i);
		}

		/// <summary>
		/// A*B applies B first, rotations follow glRotated (degrees, right-hand rule, any axis
		/// length), T(c)*R*T(-c) turns about c, and ToArray is in glLoadMatrixd's column order.
		/// </summary>
		[TestMethod]
		public void TransformsFollowOpenGLConventions()
		{
			Matrix4 turn = Matrix4.CreateRotationZ(90);
			Matrix4 shift = Matrix4.CreateTranslation(10, 0, 0);
			AssertPoint(10, 1, 0, Vector3.Transform(new Vector3(1, 0, 0), shift * turn));
			AssertPoint(0, 11, 0, Vector3.Transform(new Vector3(1, 0, 0), turn * shift));
			AssertPoint(0, 0, 1, Vector3.Transform(new Vector3(0, 1, 0), Matrix4.CreateFromAxisAngle(new Vector3(3, 0, 0), 90)));
			AssertPoint(5, 2, 0, Vector3.Transform(new Vector3(6, 1, 0), Matrix4.CreateTranslation(5, 1, 0) * turn * Matrix4.CreateTranslation(-5, -1, 0)));
			AssertMatrix(Matrix4.Identity, Matrix4.CreateFromAxisAngle(Vector3.Zero, 30));

			double[] glOrder = shift.ToArray();
			Assert.AreEqual(10, glOrder[12]);
			Assert.AreEqual(0, glOrder[3]);
			AssertMatrix(shift * turn, new Matrix4((shift * turn).ToArray()));
		}

		/// <summary>
		/// Invert undoes a general affine matrix and refuses a singular one; Rotation keeps the
		/// 3×3 part only.
		/// </summary>
		[TestMethod]
		public void InvertAndRotationPart()
		{
			Matrix4 m = Matrix4.CreateTranslation(1, -2, 3) * Matrix4.CreateFromAxisAngle(new Vector3(1, 2, 3), 40) * Matrix4.CreateScale(2, 3, 4);
			AssertMatrix(Matrix4.Identity, Matrix4.Invert(m) * m);
			AssertMatrix(Matrix4.Identity, m * Matrix4.Invert(m));
			Assert.ThrowsException<InvalidOperationException>(() => Matrix4.Invert(Matrix4.CreateScale(1, 0, 1)));

			Matrix4 rotation = (Matrix4.CreateTranslation(7, 8, 9) * Matrix4.CreateRotationY(30)).Rotation;
			AssertMatrix(Matrix4.CreateRotationY(30), rotation);
		}

		/// <summary>
		/// The projections equal gluPerspective (fovy in degrees), glOrtho, gluLookAt and
		/// gluPickMatrix.
		/// </summary>
		[TestMethod]
		public void ProjectionsMatchGLU()
		{
			// gluPerspective(90, 2, 1, 10): f = cot(45°) = 1.
			double[] p = Matrix4.CreatePerspectiveFieldOfView(90, 2, 1, 10).ToArray();
			CollectionAssert.AreEqual(new double[] { 0.5, 0, 0, 0, 0, 1, 0, 0, 0, 0, -11.0 / 9.0, -1, 0, 0, -20.0 / 9.0, 0 }, p, new Tolerance());

			Matrix4 ortho = Matrix4.CreateOrthographicOffCenter(-4, 6, 10, 20, 1, 3);
			AssertPoint(-1, -1, -1, Vector3.Transform(new Vector3(-4, 10, -1), ortho));
			AssertPoint(1, 1, 1, Vector3.Transform(new Vector3(6, 20, -3), ortho));

			Matrix4 look = Matrix4.CreateLookAt(new Vector3(5, 1, 2), new Vector3(0, 1, 2), new Vector3(0, 1, 0));
			AssertPoint(0, 0, -5, Vector3.Transform(new Vector3(0, 1, 2), look));
			AssertPoint(0, 1, -5, Vector3.Transform(new Vector3(0, 2, 2), look));
			AssertPoint(1, 0, -5, Vector3.Transform(new Vector3(0, 1, 1), look));

			// The 20 × 10 region centred on window (110, 60) of viewport (10, 20, 200, 100) fills
			// normalised device coordinates.
			Matrix4 pick = Matrix4.CreatePick(110, 60, 20, 10, 10, 20, 200, 100);
			AssertPoint(0, 0, 0.5, Vector3.Transform(new Vector3(0, -0.2, 0.5), pick));
			AssertPoint(1, 1, 0, Vector3.Transform(new Vector3(0.1, -0.1, 0), pick));
			AssertMatrix(Matrix4.Identity, Matrix4.CreatePick(110, 60, 0, 10, 10, 20, 200, 100));
		}

		/// <summary>
		/// Decompose returns scale, rotation and translation that rebuild the matrix; the
		/// quaternion may be unnormalised, and all-zero means no rotation.
		/// </summary>
		[TestMethod]
		public void DecomposeAndQuaternions()
		{
			foreach (double angle in new double[] { 30, 120, 179, 270 })
			{
				Matrix4 rotation = Matrix4.CreateFromAxisAngle(new Vector3(1, -2, 0.5), angle);
				Matrix4 m = Matrix4.CreateTranslation(4, 5, 6) * rotation * Matrix4.CreateScale(2, 3, 0.5);
				Vector3 scale;
				Quaternion q;
				Vector3 translation;
				m.Decompose(out scale, out q, out translation);
				AssertPoint(2, 3, 0.5, scale);
				AssertPoint(4, 5, 6, translation);
				AssertMatrix(rotation, Matrix4.CreateFromQuaternion(q));
			}

			// (sin 45°·z, cos 45°) is a quarter turn about Z, whatever its length.
			Matrix4 fromQuaternion = Matrix4.CreateFromQuaternion(new Quaternion(0, 0, 3, 3));
			AssertMatrix(Matrix4.CreateRotationZ(90), fromQuaternion);
			AssertMatrix(Matrix4.Identity, Matrix4.CreateFromQuaternion(new Quaternion(0, 0, 0, 0)));
		}

		/// <summary>
		/// A ray meets a plane ahead of it at the distance along its direction, and misses one
		/// behind it or parallel to it.
		/// </summary>
		[TestMethod]
		public void RayMeetsPlane()
		{
			Plane ground = new Plane(new Vector3(0, 0, 1), -2);
			Ray ray = new Ray(new Vector3(1, 1, 10), Vector3.Normalize(new Vector3(0, 0, -1)));
			Assert.AreEqual(8.0, ray.Intersects(ground).Value, 1e-9);
			Assert.IsNull(new Ray(new Vector3(1, 1, 10), new Vector3(0, 0, 1)).Intersects(ground));
			Assert.IsNull(new Ray(new Vector3(1, 1, 10), new Vector3(1, 0, 0)).Intersects(ground));
		}

		/// <summary>
		/// Compares doubles to within 1e-9 for CollectionAssert.
		/// </summary>
		private class Tolerance : System.Collections.IComparer
		{
			public int Compare(object x, object y)
			{
				return System.Math.Abs((double)x - (double)y) < 1e-9 ? 0 : 1;
			}
		}
	}
}
