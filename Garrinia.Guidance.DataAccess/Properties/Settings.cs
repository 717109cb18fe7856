/*
 * Typed application settings class that declares no settings of its own and exposes one shared
 * instance through Default.
 */
using System.Configuration;

namespace Garrinia.Guidance.DataAccess.Properties
{
    // This class allows you to handle specific events on the settings class:
    //  The SettingChanging event is raised before a setting's value is changed.
    //  The PropertyChanged event is raised after a setting's value is changed.
    //  The SettingsLoaded event is raised after the setting values are loaded.
    //  The SettingsSaving event is raised before the setting values are saved.
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Created once, when the class is first used; every caller of Default gets this same
        /// object.
        /// </summary>
        private static Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get { return defaultInstance; }
        }
    }
}
