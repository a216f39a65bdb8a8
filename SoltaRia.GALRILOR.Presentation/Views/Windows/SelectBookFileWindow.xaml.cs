/*
 * Exports a modal window to MEF under ISelectBookFileView, with a new instance for each import. A
 * caller attaches a view model through IView.DataContext, opens the window with ShowDialog(owner),
 * and closes it through ISelectBookFileView.Close, which forwards to Window.Close.
 */
using SoltaRia.GALRILOR.Applications.ViewModels;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation.Views.Windows
{
    /// <summary>
    /// Interaction logic for SelectBookFileWindow.xaml
    /// </summary>
    [Export(typeof(ISelectBookFileView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SelectBookFileWindow : Window, ISelectBookFileView
    {
        public SelectBookFileWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only Focus the first control since the binding will be updated only on LostFocus.
        /// </summary>
        public void FocusFirstControl()
        {            
        }

        /// <summary>
        /// An owner that is not a Window turns into null through as, so the dialog opens unowned
        /// and does not throw. The call blocks until the window closes.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ShowDialog();
        }

        #region ISelectBookFileView Members

        void ISelectBookFileView.Close()
        {
            Close();
        }

        #endregion

        /// <summary>
        /// Forwards to FrameworkElement.DataContext, which the XAML bindings read.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
