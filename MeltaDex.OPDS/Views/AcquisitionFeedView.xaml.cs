/*
 * Code-behind for the acquisition feed page; it only loads its markup.
 */
using System.Windows.Controls;

namespace MeltaDex.OPDS.Views
{
    public partial class AcquisitionFeedView : UserControl
    {
        public AcquisitionFeedView()
        {
            InitializeComponent();
        }
    }
}
