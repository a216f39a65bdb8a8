namespace SoltaRia.GALRILOR.Presentation.Properties {

    /// <summary>
    /// The addresses of the web services the book search and the cover search ask: by default the
    /// replacement servers of stubs/ on this machine.
    /// </summary>
    internal sealed partial class Settings {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8280/onca/soap?Service=AWSECommerceService")]
        public string WebSearchService {
            get {
                return ((string)(this["WebSearchService"]));
            }
            set {
                this["WebSearchService"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8281/images")]
        public string ImageSearchService {
            get {
                return ((string)(this["ImageSearchService"]));
            }
            set {
                this["ImageSearchService"] = value;
            }
        }
    }
}
