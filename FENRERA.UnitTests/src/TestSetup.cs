using System.IO;
using FENRERA.DataContexts;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    /// <summary>
    /// Points the data access at a fresh copy of the database the build put beside the tests, and
    /// the program's per-user folders (archive, export, licence) at a folder of this run, so no
    /// test reads or changes the user's database or leaves archive files that the program would
    /// import at its next start.
    /// </summary>
    [TestClass]
    public class TestSetup
    {
        private static string myDataHome;

        [AssemblyInitialize]
        public static void AssemblyInitialize(TestContext context)
        {
            // Mono takes the local application data folder from XDG_DATA_HOME; this must be set
            // before DataInformation fixes its paths.
            myDataHome = Path.Combine(Path.GetTempPath(), "FENRERA_UnitTests_" + System.Diagnostics.Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(myDataHome);
            System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", myDataHome);
            string source = Path.Combine(Path.GetDirectoryName(typeof(TestSetup).Assembly.Location), "Data", DataInformation.DataFileNameRO);
            string copy = Path.Combine(myDataHome, DataInformation.DataFileName);
            File.Copy(source, copy, true);
            DataInformation.DataFilePath = copy;
        }

        [AssemblyCleanup]
        public static void AssemblyCleanup()
        {
            Directory.Delete(myDataHome, true);
        }
    }
}
