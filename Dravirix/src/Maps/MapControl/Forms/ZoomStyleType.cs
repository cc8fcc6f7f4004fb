namespace Dravirix.Maps.MapControl.Forms
{
	/// <summary>
	/// Where a zoom of the map view is anchored.
	/// </summary>
	public enum ZoomStyleType
	{
		/// <summary>
		/// The view centre stays in place.
		/// </summary>
		Centered,

		/// <summary>
		/// The point under the cursor stays in place.
		/// </summary>
		AtCursorLocation
	}
}
