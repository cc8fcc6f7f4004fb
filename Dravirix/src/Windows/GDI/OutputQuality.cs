/*
 * Output quality values 0 to 4, stored as uint, for a GDI font description.
 */
namespace Dravirix.Windows.GDI
{
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/cc194833.aspx
    /// </summary>
    public enum OutputQuality : uint
    {
        Default = 0,
        Draft = 1,
        Proof = 2,
        NonAntiAliased = 3,
        AntiAliased = 4,
    }
}
