namespace Dravirix.Maps.MapControl.Forms.Core
{
	/// <summary>
	/// Tells the map view whether a mode's imagery is dark (aerial) or light (road), so text and
	/// links drawn over it use a contrasting colour.
	/// </summary>
	public enum ModeBackground
	{
		/// <summary>
		/// Dark imagery: overlays are drawn in white.
		/// </summary>
		Dark,

		/// <summary>
		/// Light imagery: overlays are drawn in black.
		/// </summary>
		Light
	}
}
