using System.Windows.Controls;

namespace MeltaDex.OPDS.Views
{
    /// <summary>
    /// The OPDS client: the page shown, Back, and the busy and error state.
    /// </summary>
    public partial class OPDSClientView : UserControl
    {
        public OPDSClientView()
        {
            InitializeComponent();
        }
    }
}
