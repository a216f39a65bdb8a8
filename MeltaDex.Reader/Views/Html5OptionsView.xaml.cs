/*
 * Code-behind that only calls InitializeComponent to load the XAML content; it has no handlers or
 * state of its own.
 */
using MeltaDex.Reader.ViewModels;
using System.Windows.Controls;

namespace MeltaDex.Reader.Views
{
    /// <summary>
    /// Interaction logic for Html5OptionsView.xaml
    /// </summary>
    public partial class Html5OptionsView : UserControl
    {
        public Html5OptionsView()
        {
            InitializeComponent();
        }
    }
}
