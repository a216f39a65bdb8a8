/*
 * Exports a user control to MEF under ICatalogsView, one instance per import. Through that
 * interface it exposes its own Loaded event and its DataContext, so a caller can attach a view
 * model and act once WPF has loaded the control.
 */
using SoltaRia.GALRILOR.Applications.Views;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Presentation.Views.OPDS
{
    /// <summary>
    /// Interaction logic for CatalogsView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ICatalogsView))]
    public partial class CatalogsView : UserControl, ICatalogsView
    {
        public CatalogsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Add and remove go straight to FrameworkElement.Loaded, so a handler subscribed here runs
        /// each time WPF raises Loaded on this control.
        /// </summary>
        event RoutedEventHandler ICatalogsView.Loaded
        {
            add { Loaded += value; }
            remove { Loaded -= value; }
        }

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
