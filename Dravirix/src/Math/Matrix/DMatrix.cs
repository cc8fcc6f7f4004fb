namespace Dravirix.Math.Matrix
{
	/// <summary>
	/// A dense matrix of real numbers, zero-filled when created.
	/// </summary>
	public class DMatrix
	{
		private int myRows;
		private int myColumns;
		private double[] myData;

		/// <summary>
		/// Creates a zero-filled matrix of the given size.
		/// </summary>
		public DMatrix(int rows, int columns)
		{
			myRows = rows;
			myColumns = columns;
			myData = new double[rows * columns];
		}

		/// <summary>
		/// Gets or sets the element at a zero-based row and column.
		/// </summary>
		public double this[int row, int column]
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
		/// Position of an element in the row-major storage; throws when it lies outside the matrix.
		/// </summary>
		private int Index(int row, int column)
		{
			if (row < 0 || row >= myRows || column < 0 || column >= myColumns)
			{
				throw new System.IndexOutOfRangeException("DMatrix[" + row + "," + column + "] of " + myRows + "x" + myColumns);
			}
			return row * myColumns + column;
		}
	}
}
