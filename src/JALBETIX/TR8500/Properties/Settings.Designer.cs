namespace JALBETIX.TR8500.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public decimal FrequencyOffset {
            get {
                return ((decimal)(this[ResourceStrings2.GetString(-231482518)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482518)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("zh-CN")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Language {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482544)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482544)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int LastModel {
            get {
                return ((int)(this[ResourceStrings2.GetString(-231482545)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482545)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int LastRange {
            get {
                return ((int)(this[ResourceStrings2.GetString(-231482433)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482433)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DataPath {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482449)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482449)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int LocaleEncoding {
            get {
                return ((int)(this[ResourceStrings2.GetString(-231482466)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482466)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IDIncrement {
            get {
                return ((bool)(this[ResourceStrings2.GetString(-231482493)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482493)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.ArrayList CTCS {
            get {
                return ((global::System.Collections.ArrayList)(this[ResourceStrings2.GetString(-231482379)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482379)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.ArrayList DCS {
            get {
                return ((global::System.Collections.ArrayList)(this[ResourceStrings2.GetString(-231482400)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482400)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.ArrayList IDCS {
            get {
                return ((global::System.Collections.ArrayList)(this[ResourceStrings2.GetString(-231482406)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482406)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FontLibFile {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482411)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482411)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FrequencyFile {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482425)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482425)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int BatchLastModel {
            get {
                return ((int)(this[ResourceStrings2.GetString(-231482837)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482837)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UseFont {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482864)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482864)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.4.10")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UpdateIP {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482866)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482866)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IfUSB {
            get {
                return ((bool)(this[ResourceStrings2.GetString(-231482755)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482755)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.4.10")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UDPIP {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482775)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482775)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10088")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ushort UDPPort {
            get {
                return ((ushort)(this[ResourceStrings2.GetString(-231482779)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482779)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UpdatePath {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482797)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482797)] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LocalIP {
            get {
                return ((string)(this[ResourceStrings2.GetString(-231482812)]));
            }
            set {
                this[ResourceStrings2.GetString(-231482812)] = value;
            }
        }
    }
}
