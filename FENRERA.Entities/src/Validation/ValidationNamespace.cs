namespace FENRERA.Entities.Validation
{
    /// <summary>
    /// The Validation namespace is imported by the batch import parser; it holds no checks yet.
    /// </summary>
    internal static class ValidationNamespace
    {
    }
}
