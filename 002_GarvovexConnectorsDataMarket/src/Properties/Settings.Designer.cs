namespace Garvovex.Connectors.DataMarket.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{\"9828\": [\"ESSENTIALS\"], \"9832\": [\"ESSENTIALS\"]}")]
        public string SubscriptionCodeToPackageList {
            get {
                return ((string)(this["SubscriptionCodeToPackageList"]));
            }
            set {
                this["SubscriptionCodeToPackageList"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("451b02984688d177439a9a14053ba908516413d43da72e3b2efb7efc1b45062f2dff79924603c793" +
            "41250cd8511bcf653e96308ab55a4c0f4696e481042427af")]
        public string PublicKeyHex {
            get {
                return ((string)(this["PublicKeyHex"]));
            }
            set {
                this["PublicKeyHex"] = value;
            }
        }
    }
}
