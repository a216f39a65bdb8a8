/*
 * Code-behind that only loads the XAML-defined content through InitializeComponent; the view adds
 * no handlers or state of its own.
 */
using MeltaDex.Reader.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MeltaDex.Reader.Views
{
    /// <summary>
    /// Interaction logic for KeyboardShortcutsView.xaml
    /// </summary>
    public partial class KeyboardShortcutsView : UserControl
    {
        public KeyboardShortcutsView()
        {
            InitializeComponent();
        }
    }
}
