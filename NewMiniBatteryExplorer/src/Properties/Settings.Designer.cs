namespace NewMiniBatteryExplorer.Properties
{
    /// <summary>
    /// The program's settings (Settings.settings), read from BatteryExplorer.exe.config.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("commissioning@example.com")]
        public string CommissioningReportEMailRecipient
        {
            get { return ((string)(this["CommissioningReportEMailRecipient"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ServiceUserName
        {
            get { return ((string)(this["ServiceUserName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ServicePassword
        {
            get { return ((string)(this["ServicePassword"])); }
        }
    }
}
