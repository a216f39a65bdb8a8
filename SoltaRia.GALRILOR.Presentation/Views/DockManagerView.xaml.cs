namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.ComponentModel.Composition;
    using System.Configuration;
    using System.Windows.Controls;
    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.Properties;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using Xceed.Wpf.AvalonDock;
    using Xceed.Wpf.AvalonDock.Layout;
    using Xceed.Wpf.AvalonDock.Layout.Serialization;

    [Export(typeof(IDockManagerView))]
    public partial class DockManagerView : UserControl, IDockManagerView
    {
        /// <summary>
        /// This flag is kept per view instance.
        /// </summary>
        private bool isSettingsUpdate;

        /// <summary>
        ///     Initializes a new instance of the DockManagerView class
        /// </summary>
        public DockManagerView()
        {
            // No PartCreationPolicy is set, so whether importers share one instance is left to the
            // importer and the container.
            InitializeComponent();
        }

        /// <summary>
        ///     The method DockManagerViewLoaded.
        /// </summary>
        private void DockManagerViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        ///     The method FindLayoutAnchorable.
        /// </summary>
        public LayoutAnchorable FindLayoutAnchorable(string contentId)
        {
            // Null when no shown anchorable has this contentId.
            return this.dockManager.Layout.Descendents().FirstOrDefault(a => !a.IsHidden && a.ContentId == contentId);
        }

        /// <summary>
        ///     The method FindLayoutAnchorableHidden.
        /// </summary>
        public LayoutAnchorable FindLayoutAnchorableHidden(string contentId)
        {
            return this.dockManager.Layout.Hidden.FirstOrDefault(a => a.ContentId == contentId);
        }

        /// <summary>
        /// A SettingChanging handler runs before the new value is stored and can veto it through
        /// e.Cancel.
        /// </summary>
        private void DefaultSettingChanging(object sender, SettingChangingEventArgs e)
        {
        }

        /// <summary>
        ///     The method SaveLayout.
        /// </summary>
        public void SaveLayout()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LayoutFile));
            new XmlLayoutSerializer(this.dockManager).Serialize(LayoutFile);
        }

        /// <summary>
        ///     The method LoadLayout.
        /// </summary>
        public void LoadLayout()
        {
            if (File.Exists(LayoutFile))
            {
                new XmlLayoutSerializer(this.dockManager).Deserialize(LayoutFile);
            }
        }

        /// <summary>
        /// The layout is kept beside the user's other program data.
        /// </summary>
        private static string LayoutFile => Path.Combine(SoltaRia.GALRILOR.Domain.Constants.AEMDATA_PATH, "Layout.xml");

        /// <summary>
        ///     The method ModelPropertyChanged.
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        ///     The method SetTitle3DBook.
        /// </summary>
        public void SetTitle3DBook(string title)
        {
        }
    }
}
