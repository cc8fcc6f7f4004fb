namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>The state of <see cref="GLControlEx"/> camera.</summary>
    public enum State
    {
        /// <summary>Nothing.</summary>
        Normal,
        /// <summary>Rotating.</summary>
        Rotating,
        /// <summary>Panning.</summary>
        Panning,
        /// <summary>Zooming.</summary>
        Zooming,
    }
}
