namespace SoltaRia.GALRILOR.Presentation.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// The book editor's place: left, top, width and height, separated by ';'.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BookWindowPosition {
            get {
                return ((string)(this["BookWindowPosition"]));
            }
            set {
                this["BookWindowPosition"] = value;
            }
        }
    }
}
