/*
 * Represents an immutable three-dimensional point or vector with double components, with
 * component-wise arithmetic, dot, cross and triple products, distance and a line test. Equality
 * holds when the Euclidean distance is below Tolerance, and the constant hash keeps hashed
 * collections consistent with that rule. Ordering compares Z first, then X, then Y. The > and <
 * operators compare exactly, while CompareTo checks Equals first and then ignores component
 * differences within Tolerance.
 */
using System;


namespace Dravirix.Engineering
{
	using Math = System.Math;
	/// <summary>
	/// Summary description for Point3.
	/// </summary>
	public struct Point3 : IComparable<Point3>
	{
		public static readonly Point3 Zero = new Point3(0, 0, 0);
		public static readonly double Tolerance = 0.0000001D;
		double myX;
		double myY;
		double myZ;

		public Point3(Point3 copy)
		{
			myX = copy.myX;
			myY = copy.myY;
			myZ = copy.myZ;
		}

		public Point3(double x, double y, double z)
		{
			myX = x;
			myY = y;
			myZ = z;
		}

		public double X
		{
			get {return myX;}
		}

		public double Y
		{
			get {return myY;}
		}

		public double Z
		{
			get {return myZ;}
		}

		public static Point3 operator -(Point3 point1, Point3 point2)
		{
			Point3 newPoint = new Point3();
			newPoint.myX = point1.myX - point2.myX;
			newPoint.myY = point1.myY - point2.myY;
			newPoint.myZ = point1.myZ - point2.myZ;
			return newPoint;
		}

		public static Point3 operator +(Point3 point1, Point3 point2)
		{
			Point3 newPoint = new Point3();
			newPoint.myX = point1.myX + point2.myX;
			newPoint.myY = point1.myY + point2.myY;
			newPoint.myZ = point1.myZ + point2.myZ;
			return newPoint;
		}

		public static Point3 operator *(Point3 point1, double n)
		{
			Point3 newPoint = new Point3();
			newPoint.myX = point1.myX * n;
			newPoint.myY = point1.myY * n;
			newPoint.myZ = point1.myZ * n;
			return newPoint;
		}

		public static Point3 operator /(Point3 point1, double n)
		{
			// Multiplies by the reciprocal, so an n of zero gives infinite or NaN components
			// rather than an exception.
			return point1 * (1 / n);
		}

		public static bool operator ==(Point3 point1, Point3 point2)
		{
			return point1.Equals(point2);
		}

		public static bool operator !=(Point3 point1, Point3 point2)
		{
			return !point1.Equals(point2);
		}

		/// <summary>
		/// Exact lexicographic order on Z, then X, then Y, with no tolerance. When Z and X are
		/// equal the result rests on Y alone, so two identical points give false.
		/// </summary>
		public static bool operator >(Point3 c1, Point3 c2)
		{
			if (c1.Z != c2.Z)
			{
				if (c1.Z > c2.Z) return true;
				else return false;
			}
			if (c1.X != c2.X)
			{
				if (c1.X > c2.X) return true;
				else return false;
			}
			else
			{
				if (c1.Y > c2.Y) return true;
				else return false;
			}
		}

		public static bool operator <(Point3 c1, Point3 c2)
		{
			if (c1.Z != c2.Z)
			{
				if (c1.Z < c2.Z) return true;
				else return false;
			}
			if (c1.X != c2.X)
			{
				if (c1.X < c2.X) return true;
				else return false;
			}
			else
			{
				if (c1.Y < c2.Y) return true;
				else return false;
			}
		}

		public int CompareTo(Point3 other)
		{
			if (this.Equals(other))
			{
				return 0;
			}
			else
			{
				if (Math.Abs(this.Z - other.Z) > Tolerance)
				{
					if (this.Z < other.Z) return -1;
					else return  1;
				}
				else if (Math.Abs(this.X - other.X) > Tolerance)
				{
					if (this.X < other.X) return -1;
					else return 1;
				}
				else
				{
					// Reached when Z and X each differ by no more than Tolerance. It returns 1
					// even if Y does too, which happens when the points are not Equal yet every
					// single difference is small: X and Z each differing by 0.8e-7 give a distance
					// of about 1.13e-7.
					if (Math.Abs(this.Y - other.Y) > Tolerance)
					{
						if (this.Y < other.Y) return -1;
						else return 1;
					}
					else return 1;
				}
			}
		}

		/// <summary>
		/// Tests whether this point lies on the line through point along directionVector. Each axis
		/// with a nonzero direction gives t = (this - point) / direction, and an axis with zero
		/// direction instead requires matching coordinates. For example, point (0,0,0), direction
		/// (1,2,0) and this (2,4,0) give t = 2 on both X and Y, so the result is true.
		/// </summary>
		public bool OnLine(Point3 point, Point3 directionVector)
		{
			Point3 n = new Point3();
			int xZero = 1;
			int yZero = 1;
			int zZero = 1;

			// x
			if (Math.Abs(directionVector.X) > Tolerance)
			{
				n.myX = (this.X - point.X) / directionVector.X;
				xZero = 0;
			}
			else if (Math.Abs(point.X - this.X) > Tolerance) return false;
			
			// y
			if (Math.Abs(directionVector.Y) > Tolerance)
			{
				n.myY = (this.Y - point.Y) / directionVector.Y;
				yZero = 0;
			}
			else if (Math.Abs(point.Y - this.Y) > Tolerance) return false;

			// z
			if (Math.Abs(directionVector.Z) > Tolerance)
			{
				n.myZ = (this.Z - point.Z) / directionVector.Z;
				zZero = 0;
			}
			else if (Math.Abs(point.Z - this.Z) > Tolerance) return false;

			// The ratios are compared with their signs. Axes with zero direction are left out of
			// the comparison.
			if ((Math.Abs(n.X - n.Y) < Tolerance) || (xZero == 1) || (yZero == 1))
			{
				// for nonzero ratios, should all be about equal
				// for zero ratios, need only consider nonzero values
				if ((Math.Abs(n.Y - n.Z) < Tolerance) || (yZero == 1) || (zZero == 1))
				{
					if ((Math.Abs(n.Z - n.X) < Tolerance) || (zZero == 1) || (xZero == 1))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the angle in degrees of the XY-plane direction from this point to other,
		/// ignoring Z. For example, (0,0) to (1,1) gives 45. When the X values are exactly equal it
		/// returns -90 if this point has the larger Y, and 90 otherwise, including when the points
		/// coincide.
		/// </summary>
		public double CrossAngle(Point3 other)
		{
			double angle;
			if (this.X - other.X == 0) // Prevent divide by zero exception, divide by zero gives dependent solution based on x and y
			{
				if (this.Y > other.Y) angle = -90;
				else angle = 90;
			}
			else
			{
				angle = Math.Atan2(other.Y - this.Y, other.X - this.X); // Pythagorean definition of angle, has to use Atan2 otherwise need to check if dx is zero as well for quadrant checks. Atan2 checks quadrant, result in radius.
				angle = (angle * 180) / Math.PI; // convert from radias to degrees with conversion factor.
			}
			return angle;
		}

		public Point3 CrossProduct(Point3 other)
		{
			Point3 p = new Point3();
			p.myX = (this.myY * other.myZ) - (this.myZ * other.myY);
			p.myY = (this.myZ * other.myX) - (this.myX * other.myZ);
			p.myZ = (this.myX * other.myY) - (this.myY * other.myX);
			return p;
		}

		public double DotProduct(Point3 other)
		{
			double p = 0;
			p = p + (this.myX * other.myX);
			p = p + (this.myY * other.myY);
			p = p + (this.myZ * other.myZ);
			return p;
		}

		public double Distance(Point3 other)
		{
			return Math.Sqrt(Math.Pow(this.myX - other.myX, 2) + Math.Pow(this.myY - other.myY, 2) + Math.Pow(this.myZ - other.myZ, 2));
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			return (this.Distance((Point3)obj) < Tolerance);
		}

		public override int GetHashCode()
		{
			// Equality is by distance within Tolerance, so only a constant hash is consistent with it.
			return 0;
		}

		public override string ToString()
		{
			// Uses two decimal places, e.g. (1.00,2.50,-3.00), with digits formatted by the
			// current culture.
			return ToString("F2");
		}

		public string ToString(string format)
		{
			return "(" + this.X.ToString(format) + "," + this.Y.ToString(format) + "," + this.Z.ToString(format) + ")";
		}

		/// <summary>
		/// Picks the component of other with the largest magnitude, preferring X and then Y on
		/// ties, and divides this point's matching component by it. For example, this (4,2,0) over
		/// other (2,1,0) gives 4 / 2 = 2. A zero vector for other yields 1.
		/// </summary>
		public double TranslationFactor(Point3 other)
		{
			if ((Math.Abs(other.X) >= Math.Abs(other.Y)) && (Math.Abs(other.X) >= Math.Abs(other.Z)))
			{
				if (other.X != 0.00f) return (this.X / other.X);
				else return 1;
			}
			else
			if ((Math.Abs(other.Y) >= Math.Abs(other.X)) && (Math.Abs(other.Y) >= Math.Abs(other.Z)))
			{
				if (other.Y != 0.00f) return (this.Y / other.Y);
				else return 1;
			}
			else
			if ((Math.Abs(other.Z) >= Math.Abs(other.X)) && (Math.Abs(other.Z) >= Math.Abs(other.Y)))
			{
				if (other.Z != 0.00f) return (this.Z / other.Z);
				else return 1;
			}
			// Reached only when none of the comparisons hold, as with NaN components.
			return 1;
		}

		/// <summary>
		/// Computes (this cross a) dot b, the signed volume of the parallelepiped on the three
		/// vectors. For example, (1,0,0), (0,1,0) and (0,0,1) give 1, and any coplanar set gives 0.
		/// </summary>
		public double TripleScalar(Point3 a, Point3 b)
		{
			double p = 0;
			p = p + ((this.myY * a.myZ) - (this.myZ * a.myY)) * b.myX;
			p = p + ((this.myZ * a.myX) - (this.myX * a.myZ)) * b.myY;
			p = p + ((this.myX * a.myY) - (this.myY * a.myX)) * b.myZ;
			return p;
		}
	}
}
