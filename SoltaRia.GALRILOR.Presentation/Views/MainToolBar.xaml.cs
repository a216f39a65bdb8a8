/*
 * Code-behind for the main toolbar UserControl. Its constructor only loads the XAML through
 * InitializeComponent, and the class adds no logic.
 */
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for MainToolBar.xaml
    /// </summary>
    public partial class MainToolBar : UserControl
    {
        public MainToolBar()
        {
            InitializeComponent();
        }
    }
}
