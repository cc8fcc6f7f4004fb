/*
 * Checks complex linear algebra against worked examples. A 3×3 complex matrix times its inverse
 * must give the identity within 1e-12. A singular matrix and an index past the end must throw.
 * Complex product, quotient and negation must match hand-worked values.
 */
using System;
using Dravirix.Math;
using Dravirix.Math.Matrix;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Dravirix.Tests
{
	/// <summary>
	/// Complex matrices multiplied and inverted through the native BLAS and LAPACK routines.
	/// </summary>
	[TestClass]
	public class MathTests
	{
		[TestMethod]
		public void ZMatrixInverseTimesMatrixIsIdentity()
		{
			ZMatrix a = new ZMatrix(3, 3);
			a[0, 0] = new Complex(2, 1);
			a[0, 1] = 1;
			a[1, 0] = new Complex(0, -1);
			a[1, 1] = 3;
			a[1, 2] = new Complex(1, 1);
			a[2, 0] = 4;
			a[2, 2] = new Complex(1, -2);

			ZMatrix product = a * a.Invert();

			// Confirms that computing the inverse left this entry of a unchanged.
			Assert.AreEqual(new Complex(2, 1), a[0, 0]);
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					Complex expected = i == j ? Complex.One : new Complex(0, 0);
					Assert.AreEqual(expected.Real, product[i, j].Real, 1e-12);
					Assert.AreEqual(expected.Imaginary, product[i, j].Imaginary, 1e-12);
				}
			}
		}

		[TestMethod]
		public void ZMatrixSingularInverseAndOutOfRangeThrow()
		{
			// The second row is twice the first, so the determinant is 1·4 − 2·2 = 0.
			ZMatrix singular = new ZMatrix(2, 2);
			singular[0, 0] = 1;
			singular[0, 1] = 2;
			singular[1, 0] = 2;
			singular[1, 1] = 4;

			Assert.ThrowsException<InvalidOperationException>(() => singular.Invert());
			Assert.ThrowsException<IndexOutOfRangeException>(() => singular[2, 0]);
		}

		[TestMethod]
		public void ComplexProductAndQuotient()
		{
			Complex a = new Complex(3, 4);
			Complex b = new Complex(1, -2);

			// (3+4i)(1−2i) = 11−2i, and dividing by 1−2i means multiplying by (1+2i)/5, which
			// gives (−5+10i)/5 = −1+2i.
			Assert.AreEqual(new Complex(11, -2), a * b);
			Assert.AreEqual(new Complex(-1, 2), a / b);
			Assert.AreEqual(-a, (Complex)(-1) * a);
		}
	}
}
