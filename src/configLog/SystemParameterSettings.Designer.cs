namespace Ixdetia.configLog
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class SystemParameterSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static SystemParameterSettings defaultInstance = ((SystemParameterSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SystemParameterSettings())));
        
        public static SystemParameterSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://pos-server.example:668")]
        public string HttpUrl {
            get {
                return ((string)(this["HttpUrl"]));
            }
            set {
                this["HttpUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Gprinter  GP-3120TL")]
        public string PrintPriceTagName {
            get {
                return ((string)(this["PrintPriceTagName"]));
            }
            set {
                this["PrintPriceTagName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GP-5890II")]
        public string SmallTicketName {
            get {
                return ((string)(this["SmallTicketName"]));
            }
            set {
                this["SmallTicketName"] = value;
            }
        }
    }
}
