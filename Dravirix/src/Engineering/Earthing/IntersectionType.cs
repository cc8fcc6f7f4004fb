namespace Dravirix.Engineering.Earthing
{
	/// <summary>
	/// How a proposed segment meets an existing one.
	/// </summary>
	public enum IntersectionType
	{
		/// <summary>
		/// Not yet classified.
		/// </summary>
		Intersection,
		/// <summary>
		/// The segments overlap or meet in a way that is not allowed.
		/// </summary>
		Invalid,
		/// <summary>
		/// The segments meet at an end point.
		/// </summary>
		EndPoint,
		/// <summary>
		/// The segments cross, and are split at the crossing.
		/// </summary>
		Valid
	}
}
