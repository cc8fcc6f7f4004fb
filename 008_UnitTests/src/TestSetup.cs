using System.IO;
using FENRERA.DataContexts;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    /// <summary>
    /// Points the data access at a fresh copy of the database the build put beside the tests, so
    /// no test reads or changes the per-user database.
    /// </summary>
    [TestClass]
    public class TestSetup
    {
        [AssemblyInitialize]
        public static void AssemblyInitialize(TestContext context)
        {
            string source = Path.Combine(Path.GetDirectoryName(typeof(TestSetup).Assembly.Location), "Data", DataInformation.DataFileNameRO);
            string copy = Path.Combine(Path.GetTempPath(), "FENRERA_UnitTests_" + System.Diagnostics.Process.GetCurrentProcess().Id + ".db");
            File.Copy(source, copy, true);
            DataInformation.DataFilePath = copy;
        }

        [AssemblyCleanup]
        public static void AssemblyCleanup()
        {
            File.Delete(DataInformation.DataFilePath);
        }
    }
}
