/*
 * Exports a window to MEF under ICatalogView, creating a new one for each import. A caller assigns
 * the view model through IView.DataContext and then opens the window modally with
 * ShowDialog(owner); closing through IWindow goes straight to Window.Close.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;

using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation.Views.OPDS
{
    /// <summary>
    /// Interaction logic for CatalogView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ICatalogView))]
    public partial class CatalogView : Window, ICatalogView
    {
        public CatalogView()
        {
            InitializeComponent();
        }

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        void IWindow.Close()
        {
            Close();
        }

        public void FocusFirstControl()
        {  
        }

        /// <summary>
        /// The hard cast throws InvalidCastException when owner is not a Window, while null passes
        /// and leaves the dialog unowned. The call blocks until the window closes, and the dialog
        /// result is discarded.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }
    }
}
