using System;

namespace Dravirix.Windows.Forms
{
    /// <summary>
    /// TrackBarEx drawing flags
    /// </summary>
    [Flags]
    public enum TrackBarOwnerDrawParts
    {
        /// <summary>
        /// The TrackBarEx is drawed by the OS 
        /// </summary>
        None = 0,
        /// <summary>
        /// If set, TickStyles will not painted by the OS.
        /// </summary>
        Ticks = 1,
        /// <summary>
        /// If set, ThumbPosition will not be painted by the OS.
        /// </summary>
        Thumb = 2,
        /// <summary>
        /// If set, the Tracking Channel will not painted by the OS.
        /// </summary>
        Channel = 4
    }
}
