using System;

namespace Dravirix.Math.Matrix
{
	/// <summary>
	/// A dense matrix of complex numbers, zero-filled when created and stored row by row.
	/// Multiplication and inversion go through the native BLAS and LAPACK routines of IntelMkl.
	/// </summary>
	public class ZMatrix
	{
		private int myRows;
		private int myColumns;
		private Complex[] myData;

		/// <summary>
		/// Creates a zero-filled matrix of the given size.
		/// </summary>
		public ZMatrix(int rows, int columns)
		{
			myRows = rows;
			myColumns = columns;
			myData = new Complex[rows * columns];
		}

		/// <summary>
		/// Gets or sets the element at a zero-based row and column.
		/// </summary>
		public Complex this[int row, int column]
		{
			get
			{
				return myData[Index(row, column)];
			}
			set
			{
				myData[Index(row, column)] = value;
			}
		}

		/// <summary>
		/// The product a·b as a new matrix (cblas_zgemm); the operands are left unchanged.
		/// </summary>
		public static ZMatrix operator *(ZMatrix a, ZMatrix b)
		{
			if (a.myColumns != b.myRows)
			{
				throw new ArgumentException("Cannot multiply a " + a.myRows + "x" + a.myColumns + " matrix by a " + b.myRows + "x" + b.myColumns + " matrix");
			}
			ZMatrix product = new ZMatrix(a.myRows, b.myColumns);
			Complex alpha = Complex.One;
			Complex beta = new Complex(0, 0);
			if (IntPtr.Size == 8)
			{
				IntelMkl64.cblas_zgemm(BlasOrderType.RowMajor, BlasTransType.NoTrans, BlasTransType.NoTrans, a.myRows, b.myColumns, a.myColumns, ref alpha, a.myData, a.myColumns, b.myData, b.myColumns, ref beta, product.myData, b.myColumns);
			}
			else
			{
				IntelMkl32.cblas_zgemm(BlasOrderType.RowMajor, BlasTransType.NoTrans, BlasTransType.NoTrans, a.myRows, b.myColumns, a.myColumns, ref alpha, a.myData, a.myColumns, b.myData, b.myColumns, ref beta, product.myData, b.myColumns);
			}
			return product;
		}

		/// <summary>
		/// The inverse of this square matrix as a new matrix (ZGETRF then ZGETRI); throws when the
		/// matrix is singular. LAPACK reads the rows as columns, and the inverse of the transpose
		/// read back the same way is the inverse.
		/// </summary>
		public ZMatrix Invert()
		{
			if (myRows != myColumns)
			{
				throw new InvalidOperationException("Cannot invert a " + myRows + "x" + myColumns + " matrix");
			}
			ZMatrix inverse = new ZMatrix(myRows, myColumns);
			Array.Copy(myData, inverse.myData, myData.Length);
			int n = myRows;
			int info = 0;
			int[] pivots = new int[n];
			int workLength = System.Math.Max(1, n * 64);
			Complex[] work = new Complex[workLength];
			if (IntPtr.Size == 8)
			{
				IntelMkl64.ZGETRF(ref n, ref n, inverse.myData, ref n, pivots, ref info);
				if (info == 0)
				{
					IntelMkl64.ZGETRI(ref n, inverse.myData, ref n, pivots, work, ref workLength, ref info);
				}
			}
			else
			{
				IntelMkl32.ZGETRF(ref n, ref n, inverse.myData, ref n, pivots, ref info);
				if (info == 0)
				{
					IntelMkl32.ZGETRI(ref n, inverse.myData, ref n, pivots, work, ref workLength, ref info);
				}
			}
			if (info != 0)
			{
				throw new InvalidOperationException("Matrix inversion failed: " + (info > 0 ? "the matrix is singular" : "argument " + (-info) + " is invalid"));
			}
			return inverse;
		}

		/// <summary>
		/// Position of an element in the row-major storage; throws when it lies outside the matrix.
		/// </summary>
		private int Index(int row, int column)
		{
			if (row < 0 || row >= myRows || column < 0 || column >= myColumns)
			{
				throw new IndexOutOfRangeException("ZMatrix[" + row + "," + column + "] of " + myRows + "x" + myColumns);
			}
			return row * myColumns + column;
		}
	}
}
