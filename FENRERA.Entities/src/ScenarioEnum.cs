using System;


namespace FENRERA.Entities
{
    /// <summary>
    /// Load case of a scenario. None is the governing limit before any case has been checked.
    /// </summary>
    public enum ScenarioEnum
    {
        None = 0,
        Ultimate = 1,
        Serviceability = 2,
        Permanent = 3
    }
}
