/*
 * Clipping precision values, stored as uint, for a GDI font description.
 */
namespace Dravirix.Windows.GDI
{
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/cc194830.aspx
    /// </summary>
    public enum ClipPrecision : uint
    {
        Default = 0,
        Character = 1,
        Stroke = 2,
    }
}
