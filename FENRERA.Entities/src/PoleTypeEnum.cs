using System;


namespace FENRERA.Entities
{
    /// <summary>
    /// Pole family, stored as an int in PoleTypes. The stiffness code names the families by
    /// material, the tip diameter code by their older names; each older name is the same value as
    /// the family it stands for (8 mm/m taper for timber, linear butt-to-tip taper for the rest).
    /// </summary>
    public enum PoleTypeEnum
    {
        Timber = 1,
        Concrete = 2,
        Steel = 3,
        Fibreglass = 4,

        IPETipTreated = Timber,
        FPESiteTreated = Concrete,
        LPE = Steel,
        StubPole = Fibreglass
    }
}
