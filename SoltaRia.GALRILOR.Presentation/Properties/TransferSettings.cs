/*
 * Adds the transfer options to the generated Settings class as user-scoped properties: one flag
 * per book field, plus the front cover folder text. Each property reads and writes the
 * ApplicationSettingsBase indexer under a key spelled exactly like the property, including the
 * lower-case endings of Transfer_ratetitle and Transfer_ratecontents. Each default is the
 * DefaultSettingValue text converted to the property type.
 */
using System.Configuration;

namespace SoltaRia.GALRILOR.Presentation.Properties {

    /// <summary>
    /// The transfer options of the web dialogs: which fields of a web book go into a library book
    /// (all at first), and the folders front covers are saved into, one a line.
    /// </summary>
    internal sealed partial class Settings {

        /// <summary>
        /// The key string and the property name must match. Renaming one without the other makes
        /// the indexer look up a setting that does not exist, which throws
        /// SettingsPropertyNotFoundException, and values already saved under the old name are no
        /// longer read.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_ratetitle { get { return ((bool)(this["Transfer_ratetitle"])); } set { this["Transfer_ratetitle"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Split { get { return ((bool)(this["Transfer_Split"])); } set { this["Transfer_Split"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Binding { get { return ((bool)(this["Transfer_Binding"])); } set { this["Transfer_Binding"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Weight { get { return ((bool)(this["Transfer_Weight"])); } set { this["Transfer_Weight"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Price { get { return ((bool)(this["Transfer_Price"])); } set { this["Transfer_Price"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Size { get { return ((bool)(this["Transfer_Size"])); } set { this["Transfer_Size"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Snapshot { get { return ((bool)(this["Transfer_Snapshot"])); } set { this["Transfer_Snapshot"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_ratecontents { get { return ((bool)(this["Transfer_ratecontents"])); } set { this["Transfer_ratecontents"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_WebLinks { get { return ((bool)(this["Transfer_WebLinks"])); } set { this["Transfer_WebLinks"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Thumbs { get { return ((bool)(this["Transfer_Thumbs"])); } set { this["Transfer_Thumbs"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Authors { get { return ((bool)(this["Transfer_Authors"])); } set { this["Transfer_Authors"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Genres { get { return ((bool)(this["Transfer_Genres"])); } set { this["Transfer_Genres"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Publisher { get { return ((bool)(this["Transfer_Publisher"])); } set { this["Transfer_Publisher"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Series { get { return ((bool)(this["Transfer_Series"])); } set { this["Transfer_Series"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Publish_Date { get { return ((bool)(this["Transfer_Publish_Date"])); } set { this["Transfer_Publish_Date"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_ISBN { get { return ((bool)(this["Transfer_ISBN"])); } set { this["Transfer_ISBN"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_EAN13 { get { return ((bool)(this["Transfer_EAN13"])); } set { this["Transfer_EAN13"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Pages { get { return ((bool)(this["Transfer_Pages"])); } set { this["Transfer_Pages"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Edition { get { return ((bool)(this["Transfer_Edition"])); } set { this["Transfer_Edition"] = value; } }

        /// <summary>
        /// Front and back covers have separate flags, so either image can be left out on its own.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Cover_Front { get { return ((bool)(this["Transfer_Cover_Front"])); } set { this["Transfer_Cover_Front"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool Transfer_Cover_Back { get { return ((bool)(this["Transfer_Cover_Back"])); } set { this["Transfer_Cover_Back"] = value; } }

        /// <summary>
        /// The empty default means no folder is set. The text is stored whole as one string,
        /// however many lines it holds.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string TransferFrontCoverFolder { get { return ((string)(this["TransferFrontCoverFolder"])); } set { this["TransferFrontCoverFolder"] = value; } }
    }
}
