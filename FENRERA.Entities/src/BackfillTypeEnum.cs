using System;


namespace FENRERA.Entities
{
    /// <summary>
    /// Backfill kind, stored as an int in BackfillTypes. It decides which diameter the
    /// calculator uses below ground (bore, pole or their average).
    /// </summary>
    public enum BackfillTypeEnum
    {
        NativeExcavation = 1,
        FlowableFill = 2,
        GroutMix = 3,
        Concrete14MPa = 4
    }
}
