/*
 * Keeps the application's per-user preferences as typed properties over ApplicationSettingsBase.
 * These cover data grid column widths, column visibility, five numbered custom column slots, HTML
 * export options, two file extension lists, a group of toolbar numbers, the language index and the
 * view mode. Every property reads and writes the base class indexer under a key equal to its own
 * name, so all values share one in-memory store owned by the base class. On first read, the base
 * class loads the user's stored value, or converts the DefaultSettingValue text into the property
 * type if nothing is stored. Assigning a property changes memory and raises change events only;
 * values reach the user's settings file when Save is called on the instance.
 */
namespace SoltaRia.GALRILOR.Presentation.Properties {
    
    
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// The default text "50" is turned into a DataGridLength by that type's converter, which
        /// gives a fixed width of 50 pixels. The same converter also accepts forms such as "Auto"
        /// or star values, so the default text could use them. UserScopedSetting makes the value
        /// writable per user and saved with that user's settings. DebuggerNonUserCode lets the
        /// debugger step over these accessors.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public global::System.Windows.Controls.DataGridLength widthBack {
            get {
                // The indexer key must match a defined setting name exactly, or the base class
                // throws SettingsPropertyNotFoundException. Renaming the property therefore means
                // renaming this string in both accessors. The cast unboxes the stored object and
                // throws InvalidCastException if a value of another type was stored under this
                // key.
                return ((global::System.Windows.Controls.DataGridLength)(this["widthBack"]));
            }
            set {
                // Assigning through the indexer first raises SettingChanging, and a handler that
                // sets Cancel keeps the old value. Otherwise the value is stored and
                // PropertyChanged is raised. Nothing is written to disk here; that waits for Save.
                this["widthBack"] = value;
            }
        }

        /// <summary>
        /// Uses the same 50-pixel default and key-equals-name pattern as widthBack and
        /// widthLastEdit. Each of the three is a separate key, so changing one width leaves the
        /// others untouched.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public global::System.Windows.Controls.DataGridLength widthAddDate {
            get {
                // The result is a copy, because DataGridLength is a value type. A new width
                // reaches the store only when it is assigned back through the setter.
                return ((global::System.Windows.Controls.DataGridLength)(this["widthAddDate"]));
            }
            set {
                this["widthAddDate"] = value;
            }
        }

        /// <summary>
        /// Like the two widths above, this default becomes 50 pixels when no user value exists yet.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public global::System.Windows.Controls.DataGridLength widthLastEdit {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthLastEdit"]));
            }
            set {
                this["widthLastEdit"] = value;
            }
        }
        
        /// <summary>
        /// The Boolean converter parses "True" when no stored value exists, so a user with no saved
        /// settings starts with this flag set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TreeViewVisible {
            // Unboxing to bool works only because the stored object came from the bool default or
            // from this setter; a value of another type under this key would fail the cast.
            get {
                return ((bool)(this["TreeViewVisible"]));
            }
            set {
                this["TreeViewVisible"] = value;
            }
        }
        
        /// <summary>
        /// The default is an XML-serialized StringCollection. Each string element becomes one
        /// entry, in document order, and every entry is written lowercase with a leading dot.
        /// Because the default is XML rather than a plain value, any hand edit must stay valid for
        /// the XmlSerializer, or converting the default fails on first read.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://ww" +
            "w.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r" +
            "\n  <string>.rar</string>\r\n  <string>.pdf</string>\r\n  <string>.chm</string>\r\n  <s" +
            "tring>.txt</string>\r\n  <string>.djvu</string>\r\n  <string>.fb2</string>\r\n  <stri" +
            "ng>.lrf</string>\r\n  <string>.html</string>\r\n  <string>.ppt</string>\r\n  <string>." +
            "pptx</string>\r\n  <string>.doc</string>\r\n  <string>.docx</string>\r\n  <string>.epub" +
            "</string>\r\n  <string>.zip</string>\r\n  <string>.mp3</string>\r\n  <string>.mobi</st" +
            "ring>\r\n  <string>.azw</string>\r\n  <string>.azw3</string>\r\n  <string>.m4b</string>" +
            "\r\n  <string>.m4a</string>\r\n  <string>.prc</string>\r\n  <string>.wav</string>\r\n  <" +
            "string>.wma</string>\r\n  <string>.xhtml</string>\r\n  <string>.xhtm</string>\r\n  <str" +
            "ing>.htm</string>\r\n  <string>.cbr</string>\r\n  <string>.cbz</string>\r\n</ArrayOfStr" +
            "ing>")]
        public global::System.Collections.Specialized.StringCollection ExtensionChecked {
            get {
                // Returns the collection object held by the base class, not a copy. Calling Add,
                // Remove or Clear on it changes the in-memory setting without going through the
                // setter, so neither SettingChanging nor PropertyChanged is raised for that
                // change.
                return ((global::System.Collections.Specialized.StringCollection)(this["ExtensionChecked"]));
            }
            set {
                // Assigning a different collection replaces the stored reference. Later edits to
                // the old collection object no longer affect the setting.
                this["ExtensionChecked"] = value;
            }
        }
        
        /// <summary>
        /// The default is an ArrayOfString element with no children, which deserializes to an empty
        /// collection rather than null. A user with no saved settings therefore starts with zero
        /// entries here, while ExtensionChecked starts with its full default list.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://ww" +
            "w.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
            "/>")]
        public global::System.Collections.Specialized.StringCollection Extension {
            get {
                // Like ExtensionChecked, this returns the live stored collection, so in-place
                // edits change the setting without raising change events.
                return ((global::System.Collections.Specialized.StringCollection)(this["Extension"]));
            }
            set {
                this["Extension"] = value;
            }
        }
        
        /// <summary>
        /// The setter performs no validation, so any string, including null, is stored and later
        /// returned exactly as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExportFolder {
            get {
                return ((string)(this["ExportFolder"]));
            }
            set {
                this["ExportFolder"] = value;
            }
        }
        
        /// <summary>
        /// This flag and ExportHTMLOverwrite below both default to False and are stored as
        /// independent keys.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportHTMLViewResult {
            get {
                return ((bool)(this["ExportHTMLViewResult"]));
            }
            set {
                this["ExportHTMLViewResult"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportHTMLOverwrite {
            get {
                return ((bool)(this["ExportHTMLOverwrite"]));
            }
            set {
                this["ExportHTMLOverwrite"] = value;
            }
        }
        
        /// <summary>
        /// The default file name is stored as plain text. The setter does no file name or path
        /// checks, so any string, including null, is kept as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("index.html")]
        public string ExportHTMLIndex {
            get {
                return ((string)(this["ExportHTMLIndex"]));
            }
            set {
                this["ExportHTMLIndex"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to False, and is stored separately from the single and paging flags further
        /// down.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportHTMLIsDetailed {
            get {
                return ((bool)(this["ExportHTMLIsDetailed"]));
            }
            set {
                this["ExportHTMLIsDetailed"] = value;
            }
        }
        
        /// <summary>
        /// The text "5" is converted to an int. There is no range check: zero, a negative number or
        /// any other int assigned through the setter is stored and read back unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int ExportHTMLBooksCount {
            get {
                // Unboxes the stored object; it holds an int because both the default conversion
                // and the setter produce one.
                return ((int)(this["ExportHTMLBooksCount"]));
            }
            set {
                this["ExportHTMLBooksCount"] = value;
            }
        }
        
        /// <summary>
        /// This flag defaults to True, and the two paging flags below default to False. The three
        /// are separate keys, and nothing here keeps them consistent with one another, so any
        /// combination of the three can be stored.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ExportHTMLIsSingle {
            get {
                return ((bool)(this["ExportHTMLIsSingle"]));
            }
            set {
                this["ExportHTMLIsSingle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportHTMLIsPagedbyTitle {
            get {
                return ((bool)(this["ExportHTMLIsPagedbyTitle"]));
            }
            set {
                this["ExportHTMLIsPagedbyTitle"] = value;
            }
        }
        
        /// <summary>
        /// Same pattern as ExportHTMLIsPagedbyTitle: default False, stored under its own name, no
        /// link to the other export flags.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExportHTMLIsPagedbyPage {
            get {
                return ((bool)(this["ExportHTMLIsPagedbyPage"]));
            }
            set {
                this["ExportHTMLIsPagedbyPage"] = value;
            }
        }
        
        /// <summary>
        /// A plain int with default 0. The setter stores any value without a bound check.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SelectedLanguage {
            get {
                return ((int)(this["SelectedLanguage"]));
            }
            set {
                this["SelectedLanguage"] = value;
            }
        }
        
        /// <summary>
        /// The numbered NameCustom, indexCustom, visibilityCustom and widthCustom settings follow
        /// one pattern, each with five slots. Every slot is its own key string, so adding a slot
        /// means adding a property with a matching key to every group.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Custom1")]
        public string NameCustom1 {
            // Returns the stored text as given. The default is only the literal shown in the
            // attribute, and user edits replace it in full.
            get {
                return ((string)(this["NameCustom1"]));
            }
            set {
                this["NameCustom1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Custom2")]
        public string NameCustom2 {
            get {
                return ((string)(this["NameCustom2"]));
            }
            set {
                this["NameCustom2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Custom3")]
        public string NameCustom3 {
            get {
                return ((string)(this["NameCustom3"]));
            }
            set {
                this["NameCustom3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Custom4")]
        public string NameCustom4 {
            get {
                return ((string)(this["NameCustom4"]));
            }
            set {
                this["NameCustom4"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Custom5")]
        public string NameCustom5 {
            get {
                return ((string)(this["NameCustom5"]));
            }
            set {
                this["NameCustom5"] = value;
            }
        }
        
        /// <summary>
        /// The five indexCustom settings default to the consecutive values 27 through 31. The
        /// setters do not check that the values stay distinct, so after assignment two slots can
        /// hold the same number.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("27")]
        public int indexCustom1 {
            get {
                return ((int)(this["indexCustom1"]));
            }
            set {
                // Stores any int without a range check.
                this["indexCustom1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("28")]
        public int indexCustom2 {
            get {
                return ((int)(this["indexCustom2"]));
            }
            set {
                this["indexCustom2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("29")]
        public int indexCustom3 {
            get {
                return ((int)(this["indexCustom3"]));
            }
            set {
                this["indexCustom3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int indexCustom4 {
            get {
                return ((int)(this["indexCustom4"]));
            }
            set {
                this["indexCustom4"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("31")]
        public int indexCustom5 {
            get {
                return ((int)(this["indexCustom5"]));
            }
            set {
                this["indexCustom5"] = value;
            }
        }
        
        /// <summary>
        /// All five visibilityCustom flags default to False. Each is read and written independently
        /// of its matching name, index and width settings.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilityCustom1 {
            get {
                return ((bool)(this["visibilityCustom1"]));
            }
            set {
                this["visibilityCustom1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilityCustom2 {
            get {
                return ((bool)(this["visibilityCustom2"]));
            }
            set {
                this["visibilityCustom2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilityCustom3 {
            get {
                return ((bool)(this["visibilityCustom3"]));
            }
            set {
                this["visibilityCustom3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilityCustom4 {
            get {
                return ((bool)(this["visibilityCustom4"]));
            }
            set {
                this["visibilityCustom4"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilityCustom5 {
            get {
                return ((bool)(this["visibilityCustom5"]));
            }
            set {
                this["visibilityCustom5"] = value;
            }
        }
        
        /// <summary>
        /// All five widthCustom settings default to 50 pixels through the DataGridLength converter,
        /// the same as widthBack.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public global::System.Windows.Controls.DataGridLength widthCustom1 {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthCustom1"]));
            }
            set {
                // DataGridLength is copied into the store on assignment, so later changes to the
                // caller's variable do not affect the stored width.
                this["widthCustom1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public global::System.Windows.Controls.DataGridLength widthCustom2 {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthCustom2"]));
            }
            set {
                this["widthCustom2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public global::System.Windows.Controls.DataGridLength widthCustom3 {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthCustom3"]));
            }
            set {
                this["widthCustom3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public global::System.Windows.Controls.DataGridLength widthCustom4 {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthCustom4"]));
            }
            set {
                this["widthCustom4"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public global::System.Windows.Controls.DataGridLength widthCustom5 {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthCustom5"]));
            }
            set {
                this["widthCustom5"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to True, while IsTagsTransfer and IsExtractCover below default to False. All
        /// three are separate keys.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsRatingTransfer {
            get {
                return ((bool)(this["IsRatingTransfer"]));
            }
            set {
                this["IsRatingTransfer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsTagsTransfer {
            get {
                return ((bool)(this["IsTagsTransfer"]));
            }
            set {
                this["IsTagsTransfer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsExtractCover {
            get {
                return ((bool)(this["IsExtractCover"]));
            }
            set {
                this["IsExtractCover"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to 5 after int conversion. The setter accepts zero or negative values without a
        /// check.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int tbNumberColumns {
            get {
                return ((int)(this["tbNumberColumns"]));
            }
            set {
                this["tbNumberColumns"] = value;
            }
        }
        
        /// <summary>
        /// The five bandi_tb settings default to 4, 5, 2, 1 and 3, so each of the values 1 through
        /// 5 appears once among the defaults. The setters do not preserve that: assigning one of
        /// them can leave two settings with the same number.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int bandi_tbOpen {
            get {
                return ((int)(this["bandi_tbOpen"]));
            }
            set {
                this["bandi_tbOpen"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int bandi_tbLists {
            get {
                return ((int)(this["bandi_tbLists"]));
            }
            set {
                this["bandi_tbLists"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int bandi_tbView {
            get {
                return ((int)(this["bandi_tbView"]));
            }
            set {
                this["bandi_tbView"] = value;
            }
        }
        
        /// <summary>
        /// Has the smallest default in its group, 1. It is stored as a plain int like the others,
        /// with no ordering enforced.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int bandi_tbTools {
            get {
                return ((int)(this["bandi_tbTools"]));
            }
            set {
                this["bandi_tbTools"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int bandi_tbSort {
            get {
                return ((int)(this["bandi_tbSort"]));
            }
            set {
                this["bandi_tbSort"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to True when no stored value exists for the user.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ScanWindows_chbCreatePreview {
            get {
                return ((bool)(this["ScanWindows_chbCreatePreview"]));
            }
            set {
                this["ScanWindows_chbCreatePreview"] = value;
            }
        }
        
        /// <summary>
        /// An int with default 0. The setter stores any value, so a number outside whatever range
        /// readers expect is kept as is.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WPFListView_SelectedTemplate {
            get {
                return ((int)(this["WPFListView_SelectedTemplate"]));
            }
            set {
                this["WPFListView_SelectedTemplate"] = value;
            }
        }
        
        /// <summary>
        /// This flag and the four visibility flags after it (Series, Year, Size, FileName) each
        /// default to False and are stored under their own keys.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilityPublisher {
            get {
                return ((bool)(this["visibilityPublisher"]));
            }
            set {
                this["visibilityPublisher"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilitySeries {
            get {
                return ((bool)(this["visibilitySeries"]));
            }
            set {
                this["visibilitySeries"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilityYear {
            get {
                return ((bool)(this["visibilityYear"]));
            }
            set {
                this["visibilityYear"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilitySize {
            get {
                return ((bool)(this["visibilitySize"]));
            }
            set {
                this["visibilitySize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool visibilityFileName {
            get {
                return ((bool)(this["visibilityFileName"]));
            }
            set {
                this["visibilityFileName"] = value;
            }
        }
        
        /// <summary>
        /// Unlike the 50-pixel defaults above, the widths for Title, Authors, Genre and Rating each
        /// default to a distinct fixed pixel value: 224, 249, 290 and 125.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("224")]
        public global::System.Windows.Controls.DataGridLength widthTitle {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthTitle"]));
            }
            set {
                this["widthTitle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("249")]
        public global::System.Windows.Controls.DataGridLength widthAuthors {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthAuthors"]));
            }
            set {
                this["widthAuthors"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("290")]
        public global::System.Windows.Controls.DataGridLength widthGenre {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthGenre"]));
            }
            set {
                this["widthGenre"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("125")]
        public global::System.Windows.Controls.DataGridLength widthRating {
            get {
                return ((global::System.Windows.Controls.DataGridLength)(this["widthRating"]));
            }
            set {
                this["widthRating"] = value;
            }
        }
        
        /// <summary>
        /// The default text "Wrap" is converted to the ViewMode enum by member name through its
        /// type converter. Renaming that enum member would make both this default and any stored
        /// value that uses the old name fail to convert.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wrap")]
        public global::SoltaRia.GALRILOR.Applications.ViewMode SelectedViewMode {
            get {
                // Unboxes to ViewMode. The stored object is an enum value produced by the default
                // conversion or by the setter.
                return ((global::SoltaRia.GALRILOR.Applications.ViewMode)(this["SelectedViewMode"]));
            }
            set {
                this["SelectedViewMode"] = value;
            }
        }
    }
}
