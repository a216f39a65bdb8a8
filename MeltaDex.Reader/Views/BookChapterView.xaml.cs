/*
 * Code-behind for the book chapter view; only loads its XAML.
 */
using System.Windows.Controls;

namespace MeltaDex.Reader.Views
{
    public partial class BookChapterView
    {
        public BookChapterView()
        {
            InitializeComponent();
        }
    }
}
