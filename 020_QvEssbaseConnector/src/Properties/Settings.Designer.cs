namespace QvEssbaseConnector.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("INFO")]
        public string LoggingLevel {
            get {
                return ((string)(this["LoggingLevel"]));
            }
            set {
                this["LoggingLevel"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%date{yyyyMMddTHHmmss.fffzzzz}\t[%thread]\tProduct_Version=%property{productVersion}" +
            "\t%-5level\thostname=%property{hostname}\tpipename=%property{pipeName}\t%property" +
            "{userId}\tmessage=%message\t%exception%newline")]
        public string LoggingFormat {
            get {
                return ((string)(this["LoggingFormat"]));
            }
            set {
                this["LoggingFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10MB")]
        public string MaximumFileSize {
            get {
                return ((string)(this["MaximumFileSize"]));
            }
            set {
                this["MaximumFileSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int MaxSizeRollBackups {
            get {
                return ((int)(this["MaxSizeRollBackups"]));
            }
            set {
                this["MaxSizeRollBackups"] = value;
            }
        }
    }
}
