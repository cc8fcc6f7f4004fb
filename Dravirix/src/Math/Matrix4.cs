using System;

namespace Dravirix.Math
{
	/// <summary>
	/// A 4×4 transformation matrix in OpenGL's column-vector convention: a point p is transformed
	/// as M·p, so in A*B the transformation B is applied first. ToArray and the array constructor
	/// use OpenGL's memory order (column by column), as glLoadMatrixd and glGetDoublev do. Angles
	/// are in degrees, as glRotated takes them.
	/// </summary>
	public struct Matrix4
	{
		/// <summary>
		/// The identity matrix.
		/// </summary>
		public static readonly Matrix4 Identity = new Matrix4(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
		// Element (row, column) is held in myM[column * 4 + row].
		double myM0, myM1, myM2, myM3, myM4, myM5, myM6, myM7, myM8, myM9, myM10, myM11, myM12, myM13, myM14, myM15;

		/// <summary>
		/// Builds the matrix from 16 values in OpenGL memory order (column by column).
		/// </summary>
		public Matrix4(double[] m)
		{
			myM0 = m[0]; myM1 = m[1]; myM2 = m[2]; myM3 = m[3];
			myM4 = m[4]; myM5 = m[5]; myM6 = m[6]; myM7 = m[7];
			myM8 = m[8]; myM9 = m[9]; myM10 = m[10]; myM11 = m[11];
			myM12 = m[12]; myM13 = m[13]; myM14 = m[14]; myM15 = m[15];
		}

		/// <summary>
		/// The 16 values in OpenGL memory order (column by column), for glLoadMatrixd and
		/// glMultMatrixd.
		/// </summary>
		public double[] ToArray()
		{
			return new double[] { myM0, myM1, myM2, myM3, myM4, myM5, myM6, myM7, myM8, myM9, myM10, myM11, myM12, myM13, myM14, myM15 };
		}

		/// <summary>
		/// The upper 3×3 part of the matrix with the translation dropped.
		/// </summary>
		public Matrix4 Rotation
		{
			get
			{
				return new Matrix4(new double[] { myM0, myM1, myM2, 0, myM4, myM5, myM6, 0, myM8, myM9, myM10, 0, 0, 0, 0, 1 });
			}
		}

		/// <summary>
		/// Builds a matrix from its 16 elements written row by row, as they read on paper.
		/// </summary>
		static Matrix4 FromRows(double r0c0, double r0c1, double r0c2, double r0c3, double r1c0, double r1c1, double r1c2, double r1c3, double r2c0, double r2c1, double r2c2, double r2c3, double r3c0, double r3c1, double r3c2, double r3c3)
		{
			return new Matrix4(new double[] { r0c0, r1c0, r2c0, r3c0, r0c1, r1c1, r2c1, r3c1, r0c2, r1c2, r2c2, r3c2, r0c3, r1c3, r2c3, r3c3 });
		}

		public static Matrix4 operator *(Matrix4 left, Matrix4 right)
		{
			double[] a = left.ToArray();
			double[] b = right.ToArray();
			double[] product = new double[16];
			for (int column = 0; column < 4; column++)
			{
				for (int row = 0; row < 4; row++)
				{
					double sum = 0;
					for (int k = 0; k < 4; k++)
						sum += a[k * 4 + row] * b[column * 4 + k];
					product[column * 4 + row] = sum;
				}
			}
			return new Matrix4(product);
		}

		public static Matrix4 CreateTranslation(double x, double y, double z)
		{
			return FromRows(1, 0, 0, x, 0, 1, 0, y, 0, 0, 1, z, 0, 0, 0, 1);
		}

		public static Matrix4 CreateTranslation(Vector3 translation)
		{
			return CreateTranslation(translation.X, translation.Y, translation.Z);
		}

		public static Matrix4 CreateScale(double x, double y, double z)
		{
			return FromRows(x, 0, 0, 0, 0, y, 0, 0, 0, 0, z, 0, 0, 0, 0, 1);
		}

		/// <summary>
		/// The rotation of glRotated: angleInDegrees counter-clockwise (right-hand rule) about the
		/// axis, which need not be of unit length. A zero axis gives the identity.
		/// </summary>
		public static Matrix4 CreateFromAxisAngle(Vector3 axis, double angleInDegrees)
		{
			double length = axis.Length();
			if (length == 0)
				return Identity;
			double x = axis.X / length;
			double y = axis.Y / length;
			double z = axis.Z / length;
			double radians = angleInDegrees * System.Math.PI / 180.0;
			double c = System.Math.Cos(radians);
			double s = System.Math.Sin(radians);
			double t = 1 - c;
			return FromRows(x * x * t + c, x * y * t - z * s, x * z * t + y * s, 0,
				y * x * t + z * s, y * y * t + c, y * z * t - x * s, 0,
				z * x * t - y * s, z * y * t + x * s, z * z * t + c, 0,
				0, 0, 0, 1);
		}

		public static Matrix4 CreateRotationX(double angleInDegrees)
		{
			return CreateFromAxisAngle(Vector3.UnitX, angleInDegrees);
		}

		public static Matrix4 CreateRotationY(double angleInDegrees)
		{
			return CreateFromAxisAngle(Vector3.UnitY, angleInDegrees);
		}

		public static Matrix4 CreateRotationZ(double angleInDegrees)
		{
			return CreateFromAxisAngle(new Vector3(0, 0, 1), angleInDegrees);
		}

		/// <summary>
		/// The rotation the quaternion stands for. The quaternion is scaled to unit length first;
		/// an all-zero quaternion gives the identity.
		/// </summary>
		public static Matrix4 CreateFromQuaternion(Quaternion rotation)
		{
			double norm = rotation.X * rotation.X + rotation.Y * rotation.Y + rotation.Z * rotation.Z + rotation.W * rotation.W;
			if (norm == 0)
				return Identity;
			double s = 2.0 / norm;
			double x = rotation.X, y = rotation.Y, z = rotation.Z, w = rotation.W;
			return FromRows(1 - s * (y * y + z * z), s * (x * y - w * z), s * (x * z + w * y), 0,
				s * (x * y + w * z), 1 - s * (x * x + z * z), s * (y * z - w * x), 0,
				s * (x * z - w * y), s * (y * z + w * x), 1 - s * (x * x + y * y), 0,
				0, 0, 0, 1);
		}

		/// <summary>
		/// The viewing matrix of gluLookAt.
		/// </summary>
		public static Matrix4 CreateLookAt(Vector3 eye, Vector3 target, Vector3 up)
		{
			Vector3 forward = Vector3.Normalize(target - eye);
			Vector3 side = Vector3.Normalize(Vector3.Cross(forward, up));
			Vector3 upward = Vector3.Cross(side, forward);
			return FromRows(side.X, side.Y, side.Z, 0,
				upward.X, upward.Y, upward.Z, 0,
				-forward.X, -forward.Y, -forward.Z, 0,
				0, 0, 0, 1) * CreateTranslation(-eye.X, -eye.Y, -eye.Z);
		}

		/// <summary>
		/// The projection of gluPerspective; fieldOfViewY is in degrees.
		/// </summary>
		public static Matrix4 CreatePerspectiveFieldOfView(double fieldOfViewY, double aspect, double near, double far)
		{
			double f = 1.0 / System.Math.Tan(fieldOfViewY * System.Math.PI / 360.0);
			return FromRows(f / aspect, 0, 0, 0,
				0, f, 0, 0,
				0, 0, (far + near) / (near - far), 2 * far * near / (near - far),
				0, 0, -1, 0);
		}

		/// <summary>
		/// The projection of glOrtho.
		/// </summary>
		public static Matrix4 CreateOrthographicOffCenter(double left, double right, double bottom, double top, double near, double far)
		{
			return FromRows(2 / (right - left), 0, 0, -(right + left) / (right - left),
				0, 2 / (top - bottom), 0, -(top + bottom) / (top - bottom),
				0, 0, -2 / (far - near), -(far + near) / (far - near),
				0, 0, 0, 1);
		}

		/// <summary>
		/// The picking region matrix of gluPickMatrix: the width × height window region centred on
		/// (x, y) is stretched over the viewport. A region without area changes nothing.
		/// </summary>
		public static Matrix4 CreatePick(double x, double y, double width, double height, int viewportX, int viewportY, int viewportWidth, int viewportHeight)
		{
			if (width <= 0 || height <= 0)
				return Identity;
			return CreateTranslation((viewportWidth - 2 * (x - viewportX)) / width, (viewportHeight - 2 * (y - viewportY)) / height, 0)
				* CreateScale(viewportWidth / width, viewportHeight / height, 1);
		}

		/// <summary>
		/// The inverse matrix, by Gauss-Jordan elimination with partial pivoting. A singular
		/// matrix throws InvalidOperationException.
		/// </summary>
		public static Matrix4 Invert(Matrix4 matrix)
		{
			double[] m = matrix.ToArray();
			double[,] a = new double[4, 8];
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
					a[row, column] = m[column * 4 + row];
				a[row, row + 4] = 1;
			}
			for (int pivot = 0; pivot < 4; pivot++)
			{
				int best = pivot;
				for (int row = pivot + 1; row < 4; row++)
				{
					if (System.Math.Abs(a[row, pivot]) > System.Math.Abs(a[best, pivot]))
						best = row;
				}
				if (a[best, pivot] == 0)
					throw new InvalidOperationException("Matrix is singular");
				for (int column = 0; column < 8; column++)
				{
					double swap = a[pivot, column];
					a[pivot, column] = a[best, column];
					a[best, column] = swap;
				}
				double divisor = a[pivot, pivot];
				for (int column = 0; column < 8; column++)
					a[pivot, column] /= divisor;
				for (int row = 0; row < 4; row++)
				{
					double factor = a[row, pivot];
					if (row == pivot || factor == 0)
						continue;
					for (int column = 0; column < 8; column++)
						a[row, column] -= factor * a[pivot, column];
				}
			}
			double[] inverse = new double[16];
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
					inverse[column * 4 + row] = a[row, column + 4];
			}
			return new Matrix4(inverse);
		}

		/// <summary>
		/// Splits an affine matrix M = T·R·S into the scale along each axis, the rotation and the
		/// translation. A mirroring matrix gets a negative X scale. An axis scaled to zero keeps a
		/// zero column in the rotation.
		/// </summary>
		public void Decompose(out Vector3 scale, out Quaternion rotation, out Vector3 translation)
		{
			translation = new Vector3(myM12, myM13, myM14);
			double scaleX = new Vector3(myM0, myM1, myM2).Length();
			double scaleY = new Vector3(myM4, myM5, myM6).Length();
			double scaleZ = new Vector3(myM8, myM9, myM10).Length();
			double determinant = myM0 * (myM5 * myM10 - myM6 * myM9) - myM4 * (myM1 * myM10 - myM2 * myM9) + myM8 * (myM1 * myM6 - myM2 * myM5);
			if (determinant < 0)
				scaleX = -scaleX;
			scale = new Vector3(scaleX, scaleY, scaleZ);

			// The rotation matrix, rN cM being row N column M.
			double r0c0 = scaleX == 0 ? 0 : myM0 / scaleX, r1c0 = scaleX == 0 ? 0 : myM1 / scaleX, r2c0 = scaleX == 0 ? 0 : myM2 / scaleX;
			double r0c1 = scaleY == 0 ? 0 : myM4 / scaleY, r1c1 = scaleY == 0 ? 0 : myM5 / scaleY, r2c1 = scaleY == 0 ? 0 : myM6 / scaleY;
			double r0c2 = scaleZ == 0 ? 0 : myM8 / scaleZ, r1c2 = scaleZ == 0 ? 0 : myM9 / scaleZ, r2c2 = scaleZ == 0 ? 0 : myM10 / scaleZ;

			// The largest of w, x, y, z is found from the diagonal and the rest from it, which
			// keeps the division away from zero.
			double trace = r0c0 + r1c1 + r2c2;
			if (trace >= 0)
			{
				double s = System.Math.Sqrt(trace + 1) * 2;
				rotation = new Quaternion((r2c1 - r1c2) / s, (r0c2 - r2c0) / s, (r1c0 - r0c1) / s, s / 4);
			}
			else if (r0c0 > r1c1 && r0c0 > r2c2)
			{
				double s = System.Math.Sqrt(1 + r0c0 - r1c1 - r2c2) * 2;
				rotation = new Quaternion(s / 4, (r0c1 + r1c0) / s, (r0c2 + r2c0) / s, (r2c1 - r1c2) / s);
			}
			else if (r1c1 > r2c2)
			{
				double s = System.Math.Sqrt(1 + r1c1 - r0c0 - r2c2) * 2;
				rotation = new Quaternion((r0c1 + r1c0) / s, s / 4, (r1c2 + r2c1) / s, (r0c2 - r2c0) / s);
			}
			else
			{
				double s = System.Math.Sqrt(1 + r2c2 - r0c0 - r1c1) * 2;
				rotation = new Quaternion((r0c2 + r2c0) / s, (r1c2 + r2c1) / s, s / 4, (r1c0 - r0c1) / s);
			}
		}
	}
}
