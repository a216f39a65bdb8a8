/*
 * A WPF user control exported through MEF as IStartView, whose content and behaviour are defined
 * entirely in its XAML.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications.Views;
using System.Windows;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [Export(typeof(IStartView))]
    public partial class StartView : UserControl, IStartView
    {
        public StartView()
        {
            InitializeComponent();
        }  
    }
}
