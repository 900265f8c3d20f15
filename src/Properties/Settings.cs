using System.Configuration;

namespace Assistant.Properties
{
    /// <summary>
    /// The user's settings, kept across runs by Save().
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The activated user, as JSON.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string User
        {
            get => (string)this["User"];
            set => this["User"] = value;
        }
    }
}
