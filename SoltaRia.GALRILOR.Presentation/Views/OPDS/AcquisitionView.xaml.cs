/*
 * Exports a user control to MEF under IAcquisitionView, with a new instance for each import; it
 * loads its XAML and passes the interface's DataContext to the WPF DataContext that the markup's
 * bindings read.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation.Views.OPDS
{
    /// <summary>
    /// Interaction logic for AcquisitionView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IAcquisitionView))]
    public partial class AcquisitionView : UserControl, IAcquisitionView
    {       
        public AcquisitionView()
        {
            InitializeComponent();            
        }      

        /// <summary>
        /// Implemented explicitly so the interface's object-typed property reads and writes
        /// FrameworkElement.DataContext, which child elements inherit.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
