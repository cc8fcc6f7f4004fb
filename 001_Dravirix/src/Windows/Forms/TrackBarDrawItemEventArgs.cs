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
	/// Arguments of the TrackBarEx DrawItem event: where to draw a part and in which state.
	/// </summary>
	public class TrackBarDrawItemEventArgs : EventArgs
	{
		private System.Drawing.Graphics myGraphics;
		private System.Drawing.Rectangle myBounds;
		private TrackBarItemState myState;

		/// <summary>
		/// Creates the arguments for drawing one part of the track bar.
		/// </summary>
		public TrackBarDrawItemEventArgs(System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds, TrackBarItemState state)
		{
			myGraphics = graphics;
			myBounds = bounds;
			myState = state;
		}

		/// <summary>
		/// Gets the graphics surface to draw on.
		/// </summary>
		public System.Drawing.Graphics Graphics
		{
			get
			{
				return myGraphics;
			}
		}

		/// <summary>
		/// Gets the bounds of the part to draw.
		/// </summary>
		public System.Drawing.Rectangle Bounds
		{
			get
			{
				return myBounds;
			}
		}

		/// <summary>
		/// Gets the state the part is drawn in.
		/// </summary>
		public TrackBarItemState State
		{
			get
			{
				return myState;
			}
		}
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
