namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>The point at which zooming is always or if a zoom is initiated by the mouse.</summary>
    public enum ZoomStyleType
    {
        /// <summary>The center of the viewport.</summary>
        Centered,
        /// <summary>At the location of the mouse in world coordinates.</summary>
        AtCursorLocation,
        /// <summary>The center of the viewport; the same as <see cref="Centered"/>.</summary>
        AtCentre = Centered,
    }
}
