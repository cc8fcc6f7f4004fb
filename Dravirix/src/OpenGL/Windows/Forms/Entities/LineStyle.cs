namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    /// <summary>The style of line to draw a <see cref="Entity"/>, if <see cref="DrawStyle"/> is <see cref="DrawStyle.Line"/>.</summary>
    public enum LineStyle
    {
        /// <summary>A line.</summary>
        Solid,
        /// <summary>Dots.</summary>
        Dotted,
        /// <summary>Dashes.</summary>
        Dashed,
        /// <summary>No stipple pattern.</summary>
        None,
    }
}
