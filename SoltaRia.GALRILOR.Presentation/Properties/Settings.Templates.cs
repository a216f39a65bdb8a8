/*
 * Adds a user-scoped string list to the generated Settings class. It is read and written through
 * the settings indexer under the property's own name, so the key text and the property name must
 * stay equal.
 */
namespace SoltaRia.GALRILOR.Presentation.Properties {
    
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// The file-name templates the user kept (the text export's), an empty list at first.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://ww" +
            "w.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
            "/>")]
        public global::System.Collections.Specialized.StringCollection RenamingFilesTemplates {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["RenamingFilesTemplates"]));
            }
            set {
                // Changes the value in memory only; it lasts past the session once Save is called
                // on the settings.
                this["RenamingFilesTemplates"] = value;
            }
        }
    }
}
