/*
 * Code-behind for the book view user control, exported to MEF as IBookView so application code
 * reaches it through that interface. The constructor only loads the layout defined in the XAML.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Waf.Applications;

using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter;

namespace SoltaRia.GALRILOR.Presentation.Views.BookPresenter
{
    /// <summary>
    /// Interaction logic for BookView.xaml
    /// </summary>
    [Export(typeof(IBookView))]
    public partial class BookView : UserControl, IBookView
    {
        public BookView()
        {
            InitializeComponent();
        }
        
    }
}
