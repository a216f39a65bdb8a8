using System.Windows;

namespace MeltaDex.Reader.Views
{
    /// <summary>
    /// Interaction logic for ImageReaderView.xaml
    /// </summary>
    public partial class ImageReaderView
    {
        public ImageReaderView()
        {
            // Creates BookPages, whose name the framework uses to bind page data.
            InitializeComponent();
        }
        
    }
}
