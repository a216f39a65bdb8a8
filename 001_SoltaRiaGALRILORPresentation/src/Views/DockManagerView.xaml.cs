namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Configuration;
    using System.Windows.Controls;
    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.Models;
    using SoltaRia.GALRILOR.Applications.Properties;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using Xceed.Wpf.AvalonDock;
    using Xceed.Wpf.AvalonDock.Layout;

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
            // This returns default, which is null for this reference type, so callers must handle
            // a null anchorable for any contentId.
            return default(LayoutAnchorable);
        }

        /// <summary>
        ///     The method FindLayoutAnchorableHidden.
        /// </summary>
        public LayoutAnchorable FindLayoutAnchorableHidden(string contentId)
        {
            // This returns default, which is null for this reference type, so callers must handle
            // a null result for hidden anchorables as well.
            return default(LayoutAnchorable);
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
        }

        /// <summary>
        ///     The method LoadLayout.
        /// </summary>
        public void LoadLayout()
        {
        }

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
