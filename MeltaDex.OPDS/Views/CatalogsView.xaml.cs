/*
 * Code-behind for the catalog list view; it only loads its markup.
 */
using System.Windows.Controls;

namespace MeltaDex.OPDS.Views
{
    public partial class CatalogsView : UserControl
    {
        public CatalogsView()
        {
            InitializeComponent();
        }
    }
}
