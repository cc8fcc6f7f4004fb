using System;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    /// <summary>How to draw a <see cref="Entity"/>.</summary>
    [Flags]
    public enum DrawStyle
    {
        /// <summary>Nothing.</summary>
        None = 0,
        /// <summary>Draw lines between vertices.</summary>
        Line = 0x01,
        /// <summary>Draw the faces.</summary>
        Fill = 0x2,
        /// <summary>Nothing; the same as <see cref="None"/>.</summary>
        Neither = None,
    }
}
