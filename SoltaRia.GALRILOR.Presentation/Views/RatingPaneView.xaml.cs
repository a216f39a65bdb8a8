/*
 * Provides the rating pane as a MEF-exported IRatingPaneView, created anew for each import
 * (NonShared), with bindings fed through IView.DataContext.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.ComponentModel.Composition;
    using System.Windows.Controls;
    using System.Windows.Input;
    using SoltaRia.GALRILOR.Applications.Views;

    [Export(typeof(IRatingPaneView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RatingPaneView : UserControl, IRatingPaneView
    {
        public RatingPaneView()
        {
            InitializeComponent();
        }

        public void Refresh()
        {
        }

        public void ClearSelection()
        {
        }

        /// <summary>
        /// Passes the view model assigned through IView straight to the WPF DataContext used by the
        /// XAML bindings.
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
