namespace Dravirix.Math
{
	/// <summary>
	/// A point or direction in 3D space, in double precision.
	/// </summary>
	public struct Vector3
	{
		/// <summary>
		/// The vector (0, 0, 0).
		/// </summary>
		public static readonly Vector3 Zero = new Vector3(0, 0, 0);
		/// <summary>
		/// The unit vector along X.
		/// </summary>
		public static readonly Vector3 UnitX = new Vector3(1, 0, 0);
		/// <summary>
		/// The unit vector along Y.
		/// </summary>
		public static readonly Vector3 UnitY = new Vector3(0, 1, 0);
		double myX;
		double myY;
		double myZ;

		public Vector3(double x, double y, double z)
		{
			myX = x;
			myY = y;
			myZ = z;
		}

		public double X
		{
			get { return myX; }
		}

		public double Y
		{
			get { return myY; }
		}

		public double Z
		{
			get { return myZ; }
		}

		/// <summary>
		/// The Euclidean length of the vector.
		/// </summary>
		public double Length()
		{
			return System.Math.Sqrt(myX * myX + myY * myY + myZ * myZ);
		}

		/// <summary>
		/// Scales this vector in place to unit length.
		/// </summary>
		public void Normalise()
		{
			double length = Length();
			myX /= length;
			myY /= length;
			myZ /= length;
		}

		/// <summary>
		/// Returns the vector scaled to unit length.
		/// </summary>
		public static Vector3 Normalize(Vector3 vector)
		{
			vector.Normalise();
			return vector;
		}

		/// <summary>
		/// Transforms the point by the matrix as OpenGL does, M·(x, y, z, 1), so the translation
		/// of the matrix is applied. No division by w is made.
		/// </summary>
		public static Vector3 Transform(Vector3 vector, Matrix4 matrix)
		{
			double[] m = matrix.ToArray();
			return new Vector3(m[0] * vector.myX + m[4] * vector.myY + m[8] * vector.myZ + m[12],
				m[1] * vector.myX + m[5] * vector.myY + m[9] * vector.myZ + m[13],
				m[2] * vector.myX + m[6] * vector.myY + m[10] * vector.myZ + m[14]);
		}

		public static double Dot(Vector3 vector1, Vector3 vector2)
		{
			return vector1.myX * vector2.myX + vector1.myY * vector2.myY + vector1.myZ * vector2.myZ;
		}

		/// <summary>
		/// The right-handed cross product vector1 × vector2.
		/// </summary>
		public static Vector3 Cross(Vector3 vector1, Vector3 vector2)
		{
			return new Vector3(vector1.myY * vector2.myZ - vector1.myZ * vector2.myY,
				vector1.myZ * vector2.myX - vector1.myX * vector2.myZ,
				vector1.myX * vector2.myY - vector1.myY * vector2.myX);
		}

		public static double Distance(Vector3 vector1, Vector3 vector2)
		{
			return (vector1 - vector2).Length();
		}

		public static Vector3 operator -(Vector3 vector1, Vector3 vector2)
		{
			return new Vector3(vector1.myX - vector2.myX, vector1.myY - vector2.myY, vector1.myZ - vector2.myZ);
		}

		public static bool operator ==(Vector3 vector1, Vector3 vector2)
		{
			return vector1.myX == vector2.myX && vector1.myY == vector2.myY && vector1.myZ == vector2.myZ;
		}

		public static bool operator !=(Vector3 vector1, Vector3 vector2)
		{
			return !(vector1 == vector2);
		}

		public override bool Equals(object obj)
		{
			return obj is Vector3 && this == (Vector3)obj;
		}

		public override int GetHashCode()
		{
			return myX.GetHashCode() ^ myY.GetHashCode() ^ myZ.GetHashCode();
		}
	}
}
