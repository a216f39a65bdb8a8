/*
 * Exports a window to MEF under IOPDSClientView, creating a new one for each import. A caller sets
 * the view model through IView.DataContext, can subscribe to the window's Loaded event through the
 * interface, and then opens the window modally with ShowDialog(owner).
 */
using SoltaRia.GALRILOR.Applications.Views;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.ViewModels;

namespace SoltaRia.GALRILOR.Presentation.Views.OPDS
{
    /// <summary>
    /// Interaction logic for OPDSClientView.xaml
    /// </summary>
    [Export(typeof(IOPDSClientView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class OPDSClientView : Window, IOPDSClientView
    {
        public OPDSClientView()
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
        /// Throws InvalidCastException if owner is not a Window; a null owner leaves the window
        /// unowned. The call blocks until the window closes.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        #region IOPDSClientView Members    
        
        /// <summary>
        /// Forwards subscriptions to Window.Loaded, so interface subscribers get the window's own
        /// event.
        /// </summary>
        event RoutedEventHandler IOPDSClientView.Loaded
        {
            add { Loaded += value; }
            remove { Loaded -= value; }
        }
        
        /// <summary>
        /// Explicit, so IWindow.Close maps to Window.Close.
        /// </summary>
        void IWindow.Close()
        {
            Close();
        }

        #endregion

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
