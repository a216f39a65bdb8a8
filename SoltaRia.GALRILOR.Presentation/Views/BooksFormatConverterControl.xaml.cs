using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// The format converter: the files it takes, its Convert button, its log and a status bar.
    /// </summary>
    public partial class BooksFormatConverterControl : UserControl
    {
        public BooksFormatConverterControl()
        {
            InitializeComponent();
        }

        public void FocusFirstControl()
        {
            btnConvert.Focus();
        }
    }
}
