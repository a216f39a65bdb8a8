/*
 * Provides the queries pane as a MEF-exported IQueriesPaneView, with a fresh instance for each
 * import because of the NonShared policy. Its bindings come from whatever the framework assigns
 * through IView.DataContext.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;
    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;

    [Export(typeof(IQueriesPaneView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class QueriesPaneView : UserControl, IQueriesPaneView
    {
        private readonly Lazy<QueriesPaneViewModel> viewModel;

        public QueriesPaneView()
        {
            InitializeComponent();
        }

        public void Refresh()
        {
        }

        public void ClearSelection()
        {
        }

        private void NodeQueriesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Routes the framework's view model into the control's own DataContext, where the XAML
        /// bindings read it.
        /// </summary>
        object System.Waf.Applications.IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
