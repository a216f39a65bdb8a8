using System.Windows.Controls;

namespace Kindlian
{
    /// <summary>
    /// View of BookEditViewModel.
    /// </summary>
    public partial class BookEditView : UserControl
    {
        public BookEditView()
        {
            InitializeComponent();
        }
    }
}
