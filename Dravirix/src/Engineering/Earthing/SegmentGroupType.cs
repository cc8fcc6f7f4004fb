namespace Dravirix.Engineering.Earthing
{
	/// <summary>
	/// The kind of conductor a segment group is. The numbers are written to saved grids; Grid to
	/// Construction match the legacy AVC group type codes 1 to 6.
	/// </summary>
	public enum SegmentGroupType
	{
		/// <summary>
		/// No kind given.
		/// </summary>
		None = 0,
		/// <summary>
		/// A buried grid.
		/// </summary>
		Grid = 1,
		/// <summary>
		/// A driven stake (rod).
		/// </summary>
		Stake = 2,
		/// <summary>
		/// A counterpoise conductor.
		/// </summary>
		Counterpoise = 3,
		/// <summary>
		/// A pipe.
		/// </summary>
		Pipe = 4,
		/// <summary>
		/// A boundary conductor.
		/// </summary>
		Boundary = 5,
		/// <summary>
		/// A construction (structure) conductor.
		/// </summary>
		Construction = 6
	}
}
