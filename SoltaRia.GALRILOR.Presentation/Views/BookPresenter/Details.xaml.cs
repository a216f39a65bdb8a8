/*
 * Code-behind for the exported details view; on load it keeps the current DataContext as a
 * BookViewModel, and it exposes the control's DataContext through the IView interface.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel.Composition;

using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Views.BookPresenter
{
    [Export(typeof(IDetailsView))]
    public partial class Details : UserControl, IDetailsView
    {
        /// <summary>
        /// Stays null until Details_Loaded runs, or when the DataContext is not a BookViewModel,
        /// since the as-cast then yields null; a DataContext assigned after loading is not picked
        /// up here.
        /// </summary>
        BookViewModel viewModel = null;

        public Details()
        {
            InitializeComponent();
        }

        private void Details_Loaded(object sender, RoutedEventArgs e)
        {
            object o = DataContext;
            if (o != null)
            {
                viewModel = o as BookViewModel;
            }

        }
        private void UIElement_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
        }

        private void BookWindow_OnDragOver(object sender, DragEventArgs e)
        {
        }

        private void BookWindow_OnDrop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Forwards to the control's own DataContext, so a value set through the interface is what
        /// the bindings see.
        /// </summary>
        object System.Waf.Applications.IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

    }
}
