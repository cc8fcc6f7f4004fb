using System;


namespace FENRERA.Entities
{
    /// <summary>
    /// Soil behaviour used by the P-Y curves, stored as an int in SoilStrengths. Reset means no soil.
    /// </summary>
    public enum SoilType2_Enum
    {
        Reset = 0,
        Clay = 1,
        Sand = 2,
        WeakRock = 3
    }
}
