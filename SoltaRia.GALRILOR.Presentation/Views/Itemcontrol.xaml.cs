/*
 * Code-behind for a user control with no logic of its own: the constructor only loads the markup,
 * and no state or handlers are kept here.
 */
#pragma warning disable CS1591

namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.Windows.Controls;

    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.ViewModels;

    using NLog;

    /// <summary>
    /// Interaction logic for Itemcontrol.xaml
    /// </summary>
    public partial class Itemcontrol : UserControl
    {
        public Itemcontrol()
        {
            InitializeComponent();
        }
    }
}
