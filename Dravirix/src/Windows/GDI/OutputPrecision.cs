/*
 * Output precision values 0 to 10, stored as uint, for a GDI font description; the type has no
 * Flags attribute.
 */
namespace Dravirix.Windows.GDI
{
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/cc194831.aspx
    /// </summary>
    public enum OutputPrecision : uint
    {
        Default = 0,
        String = 1,
        Character = 2,
        Stroke = 3,
        TrueType = 4,
        Device = 5,
        Raster = 6,
        TrueTypeOnly = 7,
        Outline = 8,
        ScreenOutline = 9,
        PostScriptOnly = 10, // 0x0000000A
    }
}
