/*
 * Code-behind for the TOC user control, exported to MEF as ITOCView so it is reached through that
 * interface. The constructor only loads the XAML layout.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Waf.Applications;

using SoltaRia.GALRILOR.Applications.Views.BookPresenter;

namespace SoltaRia.GALRILOR.Presentation.Views.BookPresenter
{
    [Export(typeof(ITOCView))]
    public partial class TOC : UserControl, ITOCView
    {
        public TOC()
        {
            InitializeComponent();

        }
    } 
}
