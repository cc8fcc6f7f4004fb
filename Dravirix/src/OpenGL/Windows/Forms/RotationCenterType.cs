namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>The point around which the camera rotates.</summary>
    public enum RotationCenterType
    {
        /// <summary>The center of the viewport.</summary>
        ViewportCenter,
        /// <summary>The location of the mouse in world coordinates.</summary>
        CursorLocation,
        /// <summary>A specific point (<see cref="GLControlEx.RotationPoint"/> in world coordinates.</summary>
        Point,
        /// <summary>The center of the viewport; the same as <see cref="ViewportCenter"/>.</summary>
        SceneCenter = ViewportCenter,
    }
}
