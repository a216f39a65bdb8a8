/*
 * Code-behind of a user control whose content comes from its XAML; the constructor only loads that
 * markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications.Services;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for SpineImageControl.xaml
    /// </summary>
    public partial class SpineImageControl : UserControl
    {
        public SpineImageControl()
        {
            InitializeComponent();
        }
    }
}
