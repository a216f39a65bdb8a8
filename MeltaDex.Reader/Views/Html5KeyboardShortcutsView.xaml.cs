/*
 * Code-behind that only loads this control's XAML-defined content through InitializeComponent; it
 * adds no handlers, state or behavior of its own.
 */
using MeltaDex.Reader.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MeltaDex.Reader.Views
{
    /// <summary>
    /// Interaction logic for Html5KeyboardShortcutsView.xaml
    /// </summary>
    public partial class Html5KeyboardShortcutsView : UserControl
    {
        public Html5KeyboardShortcutsView()
        {
            InitializeComponent();
        }
    }
}
