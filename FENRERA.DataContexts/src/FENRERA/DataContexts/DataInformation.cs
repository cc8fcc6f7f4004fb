/*
 * Holds the fixed file names and the per-user folder paths for the application's files, all rooted
 * in the local application data folder and joined with backslashes. The database sits in a
 * subfolder named for the database version.
 */
using System;


namespace FENRERA.DataContexts
{
    public class DataInformation
    {
        private static readonly string ManufacturerNameCurrent = "Dravirix";
        private const string DatabaseVersionFolderName = "DBV3";

        public const string DatabaseVersion = "V3";

        public static string DataFileNameRO = "FENRERA_SQLite.db";

        public static string DataFileName = "FENRERA.db";

        public static int DefaultProjectId = 1;


        public static string AppDirectory
        {
            get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + '\\' + ManufacturerNameCurrent + "\\FENRERA"; }
        }

        public static string AppDataDirectory
        {
            get { return AppDirectory + "\\" + DatabaseVersionFolderName; }
        }

        /// <summary>
        /// Static fields are initialized in declaration order on first use of the class, so
        /// DataFileNameRO and DataFileName must stay above the two path fields. Unlike the
        /// properties, these paths are computed once and do not follow later changes to the file
        /// names.
        /// </summary>
        public static string DataFilePathRO = AppDataDirectory + "\\" + DataFileNameRO;

        /// <summary>
        /// Path used for the connection string in FENRERA_DB.
        /// </summary>
        public static string DataFilePath = AppDataDirectory + "\\" + DataFileName;

        public static string LicenceDirectory
        {
            get { return AppDirectory + "\\Licence"; }
        }

        public static string TempDirectory
        {
            get { return AppDirectory + "\\FenreraExport"; }
        }

        public static string ArchiveDirectory
        {
            get { return AppDirectory + "\\Archive"; }
        }

        public static string DeletedDirectory
        {
            get { return ArchiveDirectory + "\\Deleted"; }
        }
    }
}
