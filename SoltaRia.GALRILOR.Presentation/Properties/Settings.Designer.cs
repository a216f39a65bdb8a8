namespace SoltaRia.GALRILOR.Presentation.Properties {
    
    
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string LastOpenedDB {
            get {
                return ((string)(this["LastOpenedDB"]));
            }
            set {
                this["LastOpenedDB"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en")]
        public string CurrentLencuge {
            get {
                return ((string)(this["CurrentLencuge"]));
            }
            set {
                this["CurrentLencuge"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double TOCWindowWidth {
            get {
                return ((double)(this["TOCWindowWidth"]));
            }
            set {
                this["TOCWindowWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("720")]
        public double MobiPropetiesWindowHeight {
            get {
                return ((double)(this["MobiPropetiesWindowHeight"]));
            }
            set {
                this["MobiPropetiesWindowHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("850")]
        public double MobiPropetiesWindowWidth {
            get {
                return ((double)(this["MobiPropetiesWindowWidth"]));
            }
            set {
                this["MobiPropetiesWindowWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsBackupBook {
            get {
                return ((bool)(this["IsBackupBook"]));
            }
            set {
                this["IsBackupBook"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("720")]
        public double FB2PropetiesWindowHeight {
            get {
                return ((double)(this["FB2PropetiesWindowHeight"]));
            }
            set {
                this["FB2PropetiesWindowHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("850")]
        public double FB2PropetiesWindowWidth {
            get {
                return ((double)(this["FB2PropetiesWindowWidth"]));
            }
            set {
                this["FB2PropetiesWindowWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double CoverSelectorWindowHeight {
            get {
                return ((double)(this["CoverSelectorWindowHeight"]));
            }
            set {
                this["CoverSelectorWindowHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double CoverSelectorWindowWidth {
            get {
                return ((double)(this["CoverSelectorWindowWidth"]));
            }
            set {
                this["CoverSelectorWindowWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AudioPlayerVisible {
            get {
                return ((bool)(this["AudioPlayerVisible"]));
            }
            set {
                this["AudioPlayerVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsAutoChangeAudioFile {
            get {
                return ((bool)(this["IsAutoChangeAudioFile"]));
            }
            set {
                this["IsAutoChangeAudioFile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AudioSortIsAscending {
            get {
                return ((bool)(this["AudioSortIsAscending"]));
            }
            set {
                this["AudioSortIsAscending"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AudioSortIndex {
            get {
                return ((int)(this["AudioSortIndex"]));
            }
            set {
                this["AudioSortIndex"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsGroupScanBooks {
            get {
                return ((bool)(this["IsGroupScanBooks"]));
            }
            set {
                this["IsGroupScanBooks"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ScanSelectedGroupIndex {
            get {
                return ((int)(this["ScanSelectedGroupIndex"]));
            }
            set {
                this["ScanSelectedGroupIndex"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsDeleteSourceBooks {
            get {
                return ((bool)(this["IsDeleteSourceBooks"]));
            }
            set {
                this["IsDeleteSourceBooks"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double MergeBookFilesHeight {
            get {
                return ((double)(this["MergeBookFilesHeight"]));
            }
            set {
                this["MergeBookFilesHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double MergeBookFilesWidth {
            get {
                return ((double)(this["MergeBookFilesWidth"]));
            }
            set {
                this["MergeBookFilesWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool QuickScrollbar {
            get {
                return ((bool)(this["QuickScrollbar"]));
            }
            set {
                this["QuickScrollbar"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("700")]
        public double MeltaDexWindowHeight {
            get {
                return ((double)(this["MeltaDexWindowHeight"]));
            }
            set {
                this["MeltaDexWindowHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double MeltaDexWindowWidth {
            get {
                return ((double)(this["MeltaDexWindowWidth"]));
            }
            set {
                this["MeltaDexWindowWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseIternalReader {
            get {
                return ((bool)(this["UseIternalReader"]));
            }
            set {
                this["UseIternalReader"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsExtractTOC {
            get {
                return ((bool)(this["IsExtractTOC"]));
            }
            set {
                this["IsExtractTOC"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsUpgradedSettings {
            get {
                return ((bool)(this["IsUpgradedSettings"]));
            }
            set {
                this["IsUpgradedSettings"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsShowNew {
            get {
                return ((bool)(this["IsShowNew"]));
            }
            set {
                this["IsShowNew"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsAuthorViseVersa {
            get {
                return ((bool)(this["IsAuthorViseVersa"]));
            }
            set {
                this["IsAuthorViseVersa"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsSelectEbookFolder {
            get {
                return ((bool)(this["IsSelectEbookFolder"]));
            }
            set {
                this["IsSelectEbookFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EbookFolder {
            get {
                return ((string)(this["EbookFolder"]));
            }
            set {
                this["EbookFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsOPDSSaveCover {
            get {
                return ((bool)(this["IsOPDSSaveCover"]));
            }
            set {
                this["IsOPDSSaveCover"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public double OPDSClientView_Height {
            get {
                return ((double)(this["OPDSClientView_Height"]));
            }
            set {
                this["OPDSClientView_Height"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public string OPDSClientView_Width {
            get {
                return ((string)(this["OPDSClientView_Width"]));
            }
            set {
                this["OPDSClientView_Width"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("480")]
        public double ConverterWindow_Height {
            get {
                return ((double)(this["ConverterWindow_Height"]));
            }
            set {
                this["ConverterWindow_Height"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("640")]
        public string ConverterWindow_Width {
            get {
                return ((string)(this["ConverterWindow_Width"]));
            }
            set {
                this["ConverterWindow_Width"] = value;
            }
        }
     
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Setting {
            get {
                return ((string)(this["Setting"]));
            }
            set {
                this["Setting"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("double")]
        public string HtmlImageBookDisplay {
            get {
                return ((string)(this["HtmlImageBookDisplay"]));
            }
            set {
                this["HtmlImageBookDisplay"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("listview")]
        public string HtmlImageBookView {
            get {
                return ((string)(this["HtmlImageBookView"]));
            }
            set {
                this["HtmlImageBookView"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("actualsize")]
        public string HtmlImageBookViewType {
            get {
                return ((string)(this["HtmlImageBookViewType"]));
            }
            set {
                this["HtmlImageBookViewType"] = value;
            }
        }


        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsAutostartWebServer {
            get {
                return ((bool)(this["IsAutostartWebServer"]));
            }
            set {
                this["IsAutostartWebServer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsUseAuthentication {
            get {
                return ((bool)(this["IsUseAuthentication"]));
            }
            set {
                this["IsUseAuthentication"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("admin")]
        public string WebServerUser {
            get {
                return ((string)(this["WebServerUser"]));
            }
            set {
                this["WebServerUser"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WebServerPassword {
            get {
                return ((string)(this["WebServerPassword"]));
            }
            set {
                this["WebServerPassword"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsAutoUpdate {
            get {
                return ((bool)(this["IsAutoUpdate"]));
            }
            set {
                this["IsAutoUpdate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public short UpdateChanel {
            get {
                return ((short)(this["UpdateChanel"]));
            }
            set {
                this["UpdateChanel"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SelectedPlugin {
            get {
                return ((int)(this["SelectedPlugin"]));
            }
            set {
                this["SelectedPlugin"] = value;
            }
        }
    }
}
