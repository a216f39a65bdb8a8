/*
 * Provides the tags pane as a MEF-exported ITagsPaneView, built anew for each import because of
 * the NonShared policy. Its data reaches the XAML bindings through the DataContext set by the
 * framework via IView. Filter text changes, the sort button and list key presses are wired to
 * handlers in this class.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;
    using System.Windows.Input;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;

    [Export(typeof(ITagsPaneView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TagsPaneView : UserControl, ITagsPaneView
    {
        private readonly Lazy<TagsPaneViewModel> viewModel;

        public TagsPaneView()
        {
            InitializeComponent();
        }

        private void TagsPaneView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        public void Refresh()
        {
        }

        public void ClearSelection()
        {
        }

        public void RefreshCVS()
        {
        }

        private void FilterTextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void tbSort_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Explicit IView member that stores the framework's view model in the control's
        /// DataContext, so the bindings in this pane pick it up.
        /// </summary>
        object System.Waf.Applications.IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        private void listview_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
