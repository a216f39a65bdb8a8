/*
 * A WPF user control whose code-behind does nothing but build its XAML-defined content when
 * constructed.
 */
using System.ComponentModel.Composition;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Логика взаимодействия для FrontShelfImageControl.xaml
    /// </summary>
    public partial class FrontShelfImageControl : System.Windows.Controls.UserControl
    {
        public FrontShelfImageControl()
        {
            // Loads the XAML markup, so the control's elements exist once the constructor returns.
            InitializeComponent();
        }
    }
}
