using System;


namespace FENRERA.Entities
{
    /// <summary>
    /// Security level of a criticality row, stored as an int in Criticalities.
    /// </summary>
    public enum CriticalityEnum
    {
        Level1 = 1,
        Level2 = 2,
        Level3 = 3
    }
}
