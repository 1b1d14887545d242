namespace DataLayer.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("data source=C:\\DevTree\\NewMiniBatteryExplorer\\NewMiniBatteryExplorer\\NewMiniBatteryE" +
            "xplorer\\Binaries\\MBXData.db3")]
        public string MBXDataConnectionString {
            get {
                return ((string)(this["MBXDataConnectionString"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\P4\\depot\\NewMiniBatteryExplorerA5" +
            "\\NewMiniBatteryExplorer\\Binaries")]
        public string BDSUReportConnectionString1 {
            get {
                return ((string)(this["BDSUReportConnectionString1"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("data source=C:\\CCTRAY_BUILD\\NewMiniBatteryExplorer\\NewMiniBatteryExplorer\\bin\\De" +
            "bug\\MBXData.db3")]
        public string MBXDataConnectionString1 {
            get {
                return ((string)(this["MBXDataConnectionString1"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\P4\\depot\\NewMiniBatteryExplorerA5" +
            "\\NewMiniBatteryExplorer\\Binaries\\BDSUReport.mdb")]
        public string BDSUReportConnectionString {
            get {
                return ((string)(this["BDSUReportConnectionString"]));
            }
        }
    }
}
