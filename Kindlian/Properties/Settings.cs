using System.Configuration;

namespace Kindlian.Properties
{
    /// <summary>
    /// The user's settings, kept between runs in the user's configuration file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Interface language: 0 is en-US, 1 is ro-RO.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int SelectedLanguage
        {
            get { return (int)this[nameof(SelectedLanguage)]; }
            set { this[nameof(SelectedLanguage)] = value; }
        }
    }
}
