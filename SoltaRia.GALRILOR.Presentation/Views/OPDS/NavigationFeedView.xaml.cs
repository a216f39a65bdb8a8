/*
 * Exports a user control to MEF under INavigationFeedView, with a new instance for each import; it
 * loads its XAML and forwards the interface's DataContext to the element's own.
 */
using SoltaRia.GALRILOR.Applications.Views;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Presentation.Views.OPDS
{
    /// <summary>
    /// Interaction logic for NavigationFeedView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(INavigationFeedView))]
    public partial class NavigationFeedView : UserControl, INavigationFeedView
    {
        public NavigationFeedView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Explicit implementation, so callers set the binding source without a WPF type.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
