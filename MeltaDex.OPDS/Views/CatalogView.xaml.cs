/*
 * Code-behind of a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace MeltaDex.OPDS.Views
{
    public partial class CatalogView : UserControl
    {
        public CatalogView()
        {
            InitializeComponent();
        }
    }
}
