/*
 * Code-behind for a navigation feed page; it only loads its markup.
 */
using System.Windows.Controls;

namespace MeltaDex.OPDS.Views
{
    public partial class NavigationFeedView : UserControl
    {
        public NavigationFeedView()
        {
            InitializeComponent();
        }
    }
}
