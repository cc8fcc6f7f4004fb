/*
 * Character set values, stored as uint, for a GDI font description; Hangeul and Hangul share 129,
 * so both names denote one value.
 */
namespace Dravirix.Windows.GDI
{
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/cc194829.aspx
    /// </summary>
    public enum CharacterSet : uint
    {
        Ansi = 0,
        Default = 1,
        Symbol = 2,
        ShiftJis = 0x80,
        Hangeul = 129,
        Hangul = 129,
        GB2312 = 134, // '\x86'
        ChinesBig5 = 136, // '\x88'
        OEM = 255, // '\xFF'
    }
}
