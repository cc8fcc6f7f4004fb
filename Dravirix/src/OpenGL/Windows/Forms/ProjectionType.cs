namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>The projection mode of a <see cref="GLControlEx"/>.</summary>
    public enum ProjectionType
    {
        /// <summary>Orthographic projection.</summary>
        Orthographic,
        /// <summary>Perspective projection.</summary>
        Perspective
    }
}
