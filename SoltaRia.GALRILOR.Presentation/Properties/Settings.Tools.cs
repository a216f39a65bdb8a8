namespace SoltaRia.GALRILOR.Presentation.Properties
{
    /// <summary>
    /// The setting the statistics window reads on load.
    /// </summary>
    internal sealed partial class Settings
    {
        /// <summary>
        /// Off by default: a window that is opened takes the focus only when this is on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ClickingToSelectWord
        {
            get { return ((bool)(this["ClickingToSelectWord"])); }
            set { this["ClickingToSelectWord"] = value; }
        }
    }
}
