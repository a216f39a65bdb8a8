/*
 * Provides a user control exported as IFilterView, whose only code maps IView.DataContext onto the
 * control's own DataContext. Unlike the windows, it sets no NonShared policy, so MEF's default
 * creation policy decides whether imports share one instance.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;
using System.Windows.Threading;

namespace SoltaRia.GALRILOR.Presentation.Views.Windows
{
    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
     [Export(typeof(IFilterView))]
    public partial class FilterView : UserControl, IFilterView
    {
        public FilterView()
        {
            InitializeComponent();
        }

        #region IView Members

        object IView.DataContext
        {
            get
            {
                return DataContext;
            }
            set
            {
                DataContext = value;
            }
        }


        #endregion
    }
}
