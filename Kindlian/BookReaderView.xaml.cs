/*
 * Code-behind for the book reader's MahApps Metro window; its content comes from its XAML.
 */
using MahApps.Metro.Controls;

namespace Kindlian
{
    /// <summary>
    /// Interaction logic for BookReaderView.xaml
    /// </summary>
    public partial class BookReaderView : MetroWindow
    {
        #region Constructors

        public BookReaderView()
        {
            InitializeComponent();
        }

        #endregion
        

    }
}
