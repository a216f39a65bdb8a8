/*
 * Provides a plain WPF user control whose content comes entirely from its XAML. Its code only
 * builds that content.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.Xaml;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;

    using SoltaRia.GALRILOR.Applications.ViewModels;
    
    /// <summary>
    /// Interaction logic for LettersView.xaml
    /// </summary>
    public partial class LettersView : UserControl
    {

        public LettersView()
        {
            InitializeComponent();
        }
    }
}
