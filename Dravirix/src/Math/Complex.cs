using System;
using System.Runtime.InteropServices;

namespace Dravirix.Math
{
	/// <summary>
	/// A complex number in double precision. Laid out as the real part followed by the imaginary
	/// part, so arrays of it can be handed to the native BLAS and LAPACK routines.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct Complex
	{
		/// <summary>
		/// The value 1 + 0i.
		/// </summary>
		public static readonly Complex One = new Complex(1, 0);

		private double myReal;
		private double myImaginary;

		/// <summary>
		/// Creates a complex number from its real and imaginary parts.
		/// </summary>
		public Complex(double real, double imaginary)
		{
			myReal = real;
			myImaginary = imaginary;
		}

		/// <summary>
		/// Gets the real part.
		/// </summary>
		public double Real
		{
			get
			{
				return myReal;
			}
		}

		/// <summary>
		/// Gets the imaginary part.
		/// </summary>
		public double Imaginary
		{
			get
			{
				return myImaginary;
			}
		}

		/// <summary>
		/// A real number as a complex number with no imaginary part.
		/// </summary>
		public static implicit operator Complex(double value)
		{
			return new Complex(value, 0);
		}

		/// <summary>
		/// The sum of two complex numbers.
		/// </summary>
		public static Complex operator +(Complex a, Complex b)
		{
			return new Complex(a.myReal + b.myReal, a.myImaginary + b.myImaginary);
		}

		/// <summary>
		/// The difference of two complex numbers.
		/// </summary>
		public static Complex operator -(Complex a, Complex b)
		{
			return new Complex(a.myReal - b.myReal, a.myImaginary - b.myImaginary);
		}

		/// <summary>
		/// The negated complex number.
		/// </summary>
		public static Complex operator -(Complex a)
		{
			return new Complex(-a.myReal, -a.myImaginary);
		}

		/// <summary>
		/// The product of two complex numbers.
		/// </summary>
		public static Complex operator *(Complex a, Complex b)
		{
			return new Complex(a.myReal * b.myReal - a.myImaginary * b.myImaginary, a.myReal * b.myImaginary + a.myImaginary * b.myReal);
		}

		/// <summary>
		/// The quotient of two complex numbers; dividing by zero gives infinite or NaN parts.
		/// </summary>
		public static Complex operator /(Complex a, Complex b)
		{
			double denominator = b.myReal * b.myReal + b.myImaginary * b.myImaginary;
			return new Complex((a.myReal * b.myReal + a.myImaginary * b.myImaginary) / denominator, (a.myImaginary * b.myReal - a.myReal * b.myImaginary) / denominator);
		}

		/// <summary>
		/// True when both parts are equal.
		/// </summary>
		public static bool operator ==(Complex a, Complex b)
		{
			return a.myReal == b.myReal && a.myImaginary == b.myImaginary;
		}

		/// <summary>
		/// True when either part differs.
		/// </summary>
		public static bool operator !=(Complex a, Complex b)
		{
			return !(a == b);
		}

		/// <summary>
		/// True when the object is a complex number with equal parts.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is Complex && this == (Complex)obj;
		}

		/// <summary>
		/// A hash code built from both parts.
		/// </summary>
		public override int GetHashCode()
		{
			return myReal.GetHashCode() ^ myImaginary.GetHashCode();
		}

		/// <summary>
		/// The number written as real and imaginary parts, e.g. "1.5+2j".
		/// </summary>
		public override string ToString()
		{
			return myReal.ToString() + (myImaginary < 0 ? "" : "+") + myImaginary.ToString() + "j";
		}
	}
}
