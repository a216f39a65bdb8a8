using System.Windows.Controls;

namespace Kindlian.Views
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
