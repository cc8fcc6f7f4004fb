namespace Dravirix.Math.Matrix
{
	/// <summary>
	/// Storage order of a matrix passed to CBLAS, at the CBLAS_ORDER codes.
	/// </summary>
	public enum BlasOrderType
	{
		/// <summary>
		/// Rows are stored one after another (CblasRowMajor).
		/// </summary>
		RowMajor = 101
	}

	/// <summary>
	/// Operation applied to a matrix passed to CBLAS, at the CBLAS_TRANSPOSE codes.
	/// </summary>
	public enum BlasTransType
	{
		/// <summary>
		/// The matrix as it is (CblasNoTrans).
		/// </summary>
		NoTrans = 111
	}
}
