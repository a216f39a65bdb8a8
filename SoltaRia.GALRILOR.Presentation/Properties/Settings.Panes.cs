namespace SoltaRia.GALRILOR.Presentation.Properties {
    
    /// <summary>
    /// The navigation pane's state: the number of the facet pane shown last (from 1; 0 when none
    /// was kept) and whether the pane is expanded.
    /// </summary>
    internal sealed partial class Settings {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int iPaneActivated {
            get {
                return ((int)(this["iPaneActivated"]));
            }
            set {
                this["iPaneActivated"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool iIsExpanded {
            get {
                return ((bool)(this["iIsExpanded"]));
            }
            set {
                this["iIsExpanded"] = value;
            }
        }
    }
}
