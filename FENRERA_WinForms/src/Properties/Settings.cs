using System.Configuration;

namespace FENRERA_WinForms.Properties
{
    /// <summary>
    /// The user's settings, kept per user by the configuration system.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings myDefault = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The settings of the current user.
        /// </summary>
        public static Settings Default
        {
            get { return myDefault; }
        }

        /// <summary>
        /// The name shown as the person who calculated and reported.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string UserName
        {
            get { return (string)this["UserName"]; }
            set { this["UserName"] = value; }
        }

        /// <summary>
        /// The folder the export and import dialogs open in.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultExportLocation
        {
            get { return (string)this["DefaultExportLocation"]; }
            set { this["DefaultExportLocation"] = value; }
        }
    }
}
