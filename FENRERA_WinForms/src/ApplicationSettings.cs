using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using FENRERA.DataContexts;

namespace FENRERA_WinForms
{
    public sealed class ApplicationSettings
    {
        /// <summary>
        /// Name of the connectionStrings entry that both methods read, replace and log.
        /// </summary>
        private const string SQL_CONNECTION_STRING_NAME = "StandardDatabase";
        /// <summary>
        /// Appended before the entry is saved and stripped before it is parsed, so the stored
        /// string carries this suffix once while SqlConnectionStringBuilder never sees its keyword.
        /// </summary>
        private const string FOREIGN_KEY_STRING = ";foreign keys=true;";

        public ApplicationSettings() { }


        /// <summary>
        /// Replaces the named entry in the executable's config file with connString plus the
        /// foreign-key suffix and providerName, then refreshes the cached section so later
        /// ConfigurationManager reads return the new value.
        /// </summary>
        private static void UpdateConfigurationManagerConnectStrings(string connString, string providerName)
        {
            connString += FOREIGN_KEY_STRING;

            #region Open Config
            // ConfigurationUserLevel.None opens the application-wide config file rather than a
            // per-user one.
            Configuration configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            #endregion

            #region track Configuration Manager's actual file path

            // The false argument truncates CfgMgr.txt, so it only ever shows the most recent
            // update.
            StreamWriter sr = new StreamWriter(DataInformation.AppDirectory + "\\CfgMgr.txt", false);

            sr.WriteLine("track Configuration Manager's actual file path");
            sr.WriteLine("cfgConfig.FilePath = " + configFile.FilePath);


            // Read through the static ConfigurationManager rather than configFile, so it logs the
            // value the running process currently sees.
            string originalConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[SQL_CONNECTION_STRING_NAME].ConnectionString;

            sr.WriteLine("removing connection string : " + originalConnectionString);

            #endregion

            #region Remove Original

            // The old entry is removed before Add so the new entry takes its name.
            configFile.ConnectionStrings.ConnectionStrings.Remove(SQL_CONNECTION_STRING_NAME); 

            #endregion

            #region Create New

            sr.WriteLine("adding connection string : " + connString);

            configFile.ConnectionStrings.ConnectionStrings.Add(
                new System.Configuration.ConnectionStringSettings(SQL_CONNECTION_STRING_NAME, connString, providerName));

            #endregion

            // Read before saving and refreshing, so the log can show whether the process still
            // held the old value at this point.
            string retrievedConnectionStringBeforeSave = System.Configuration.ConfigurationManager.ConnectionStrings[SQL_CONNECTION_STRING_NAME].ConnectionString;
            
            #region Save Changes

            // Modified mode writes only the sections that changed, here the connectionStrings
            // section.
            configFile.Save(ConfigurationSaveMode.Modified);


            #endregion

            #region Force Configuration Manager to Refresh

            // Without this refresh, ConfigurationManager would keep returning its cached copy of
            // the old connection string.
            ConfigurationManager.RefreshSection("connectionStrings"); 

            #endregion

            string retrievedConnectionStringAferSave = System.Configuration.ConfigurationManager.ConnectionStrings[SQL_CONNECTION_STRING_NAME].ConnectionString;
            sr.WriteLine("retrievedConnectionStringBeforeSave : " + retrievedConnectionStringBeforeSave);
            sr.WriteLine("retrievedConnectionStringAferSave : " + retrievedConnectionStringAferSave);
            sr.Close();
        }

        /// <summary>
        /// Returns true only when an exception was caught; an empty DataFilePath leaves the config
        /// untouched and returns false.
        /// </summary>
        public static bool UpdateConfigurationManagerFromSettings()
        {
            bool dataReadError = false;

            try
            {
                string dataSource = FENRERA.DataContexts.DataInformation.DataFilePath;

                if (!string.IsNullOrEmpty(dataSource))
                {
                    bool trackConfiguration = false;
                    StreamWriter fenreraMainTrack = null;
                    // Tracking output to FenreraTrack.txt is written only when AppDirectory
                    // exists; each later write is guarded by trackConfiguration.
                    if (System.IO.Directory.Exists(DataInformation.AppDirectory))
                    {
                        fenreraMainTrack = new StreamWriter(DataInformation.AppDirectory + "\\FenreraTrack.txt", false);
                        fenreraMainTrack.WriteLine("feederDataSource = " + dataSource);
                        fenreraMainTrack.WriteLine("pesudo track");
                        trackConfiguration = true;
                    }
                    
                    string connectionString = ConfigurationManager.ConnectionStrings[SQL_CONNECTION_STRING_NAME].ConnectionString;
                    if (trackConfiguration)
                    {
                        fenreraMainTrack.WriteLine("connectionString = " + connectionString);
                    }

                    // Removes only the exact suffix text, so a string saved earlier by
                    // UpdateConfigurationManagerConnectStrings parses cleanly and is not suffixed
                    // twice on the next save.
                    connectionString = connectionString.Replace(FOREIGN_KEY_STRING, "");
                    string providerName = ConfigurationManager.ConnectionStrings[SQL_CONNECTION_STRING_NAME].ProviderName;

                    SqlConnectionStringBuilder sqlConnStringBuilder = new SqlConnectionStringBuilder(connectionString);
                    // Only the server part changes; for example, any database or security keywords
                    // already in the string are kept as they were.
                    sqlConnStringBuilder.DataSource = dataSource;

                    if (trackConfiguration)
                    {
                        fenreraMainTrack.WriteLine("sqlConnStringBuilder.DataSource = " + sqlConnStringBuilder.DataSource);
                        fenreraMainTrack.WriteLine("sqlConnStringBuilder.ConnectionString = " + sqlConnStringBuilder.ConnectionString);
                    }

                    // Rewrites the config file and refreshes it, so the read just below should
                    // return the new string with the suffix.
                    UpdateConfigurationManagerConnectStrings(sqlConnStringBuilder.ConnectionString, providerName);

                    string updatedconnectionString = ConfigurationManager.ConnectionStrings[SQL_CONNECTION_STRING_NAME].ConnectionString;

                    if (trackConfiguration)
                    {
                        fenreraMainTrack.WriteLine("updatedconnectionString = " + updatedconnectionString);
                        fenreraMainTrack.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to FenreraErrorLogB.txt, overwritten each time, and only when
                // AppDirectory exists; otherwise the failure shows only in the return value.
                if (System.IO.Directory.Exists(DataInformation.AppDirectory))
                {
                    StreamWriter sr = new StreamWriter(DataInformation.AppDirectory + "\\FenreraErrorLogB.txt", false);
                    sr.WriteLine("Exception Encountered");
                    sr.WriteLine("Exception Message = " + ex.Message);
                    sr.WriteLine("Exception Inner Message = " + ex.InnerException?.Message);
                    sr.Close();
                }

                dataReadError = true;
            }

            // False when DataFilePath was empty or the update finished without throwing.
            return dataReadError;
        }
    }
}
