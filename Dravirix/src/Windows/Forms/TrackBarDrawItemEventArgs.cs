using System;
using System.Windows.Forms;

namespace Dravirix.Windows.Forms
{
    /// <summary>
    /// The delegate method used for handling the TrackBarEx DrawItem event.
    /// </summary>
    /// <param name="sender">TrackBarEx where the event handler is attached.</param>
    /// <param name="e">TrackBarEx DrawItem Arguments</param>
    public delegate void TrackBarDrawItemEventHandler(
        Object sender,
        TrackBarDrawItemEventArgs e);

	/// <summary>
	/// Arguments of the TrackBarEx DrawItem event. Only the delegate above names it; the track bar
	/// control is not in the library, so no caller reads any member.
	/// </summary>
	public class TrackBarDrawItemEventArgs : EventArgs
	{
	}

    /// <summary>
    /// States of the track items
    /// </summary>
    public enum TrackBarItemState
    {
        /// <summary>
        /// Values start at 1 and skip 4 (Hot 2, Active 3, Disabled 5), so using them as an array
        /// index needs an offset and a gap.
        /// </summary>
        Normal = 1,
        Hot,
        Active,
        Disabled = 5
    }
}
