/*
 * Application-scoped program settings. They can be read but not written, and each value falls back
 * to its DefaultSettingValue when the config file has no entry. All access goes through the one
 * static instance Default. Each getter looks up its key by name and casts the stored value to the
 * property's type. A config entry whose text does not convert to that type therefore fails when
 * first read, not at startup.
 */
namespace BrideMex.Properties
{
    /// <summary>
    /// Anwendungseinstellungen; die Vorgaben lassen sich in der .exe.config überschreiben.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that it can be used from several threads, for
        /// example from a timer-driven fetch.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Bit 2: ein zweiter Programmstart wird gemeldet</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int mutex
        {
            get { return ((int)(this["mutex"])); }
        }

        /// <summary>Anzahl der Labore (Labor0 bis Labor7)</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public int anzLab
        {
            get { return ((int)(this["anzLab"])); }
        }

        /// <summary>CM-Stick vorhanden</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool cmStick
        {
            get { return ((bool)(this["cmStick"])); }
        }

        /// <summary>Lese-/Schreib-Timeout zum Server in Minuten</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int rwTimeOut
        {
            get { return ((int)(this["rwTimeOut"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("laborserver.example")]
        public string serverAdr
        {
            get { return ((string)(this["serverAdr"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8070")]
        public int serverPort
        {
            get { return ((int)(this["serverPort"])); }
        }
    }
}
