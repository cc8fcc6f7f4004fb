/*
 * Font pitch and family values, stored as uint; families sit in bits 4 to 6 and pitches in the low
 * bits, so they combine.
 */
namespace Dravirix.Windows.GDI
{
    /// <summary>
    /// http://msdn.microsoft.com/en-us/library/cc194832.aspx
    /// </summary>
    public enum FontPitchAndFamily : uint
    {
        /// <summary>
        /// FamilyDontCare and PitchDefault are both 0; for example FamilySwiss | PitchVariable
        /// gives 32 | 2 = 34.
        /// </summary>
        FamilyDontCare = 0,
        FamilyRoman = 16, // 0x00000010
        FamilySwiss = 32, // 0x00000020
        FamilyModern = 48, // 0x00000030
        FamilyScript = 64, // 0x00000040
        FamilyDecorative = 80, // 0x00000050
        PitchDefault = 0,
        PitchFixed = 1,
        PitchVariable = 2,
        PitchMono = 8, // 0x00000008
    }
}
