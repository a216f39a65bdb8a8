using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using SoltaRia.GALRILOR.Domain;
using System.ComponentModel.Composition;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Логика взаимодействия для BackImageControl.xaml
    /// </summary>
    [Export(typeof(IBackImageControl))]
    public partial class BackImageControl : System.Windows.Controls.UserControl, IBackImageControl
    {
        /// <summary>
        /// The text max width property.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TextMaxWidthProperty = System.Windows.DependencyProperty.Register("TextMaxWidth", typeof(double), typeof(BackImageControl));
        /// <summary>
        /// Gets or sets the width of the text max.
        /// </summary>
        /// <value>
        /// The width of the text max.
        /// </value>
        public double TextMaxWidth { get => (double)GetValue(TextMaxWidthProperty); set => SetValue(TextMaxWidthProperty, value); }
        /// <summary>
        /// Initializes a new instance of the <see cref="BackImageControl" /> class.
        /// </summary>
        public BackImageControl()
        {
            // MEF builds this control through the parameterless constructor because the class is
            // exported as IBackImageControl. InitializeComponent must run first: it loads the
            // markup, and until then the named "listview" grid and "backImage" element are null.
            // Any code that touches those fields belongs after this call.
            InitializeComponent();
        }
        /// <summary>
        /// Inits the specified book.
        /// </summary>
        /// <param name="book">The book.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="backimage">The backimage.</param>
        public void Init(Book book, double width, double height, BitmapSource backimage)
        {
            // A book without a back cover picture shows its description on the back image.
            Width = width;
            Height = height;
            TextMaxWidth = width * 0.8;
            backImage.Source = backimage;
            txtDescription.Text = book.BackCoverLocationExist ? null : book.Description;
        }
        /// <summary>
        /// Gets the visual.
        /// </summary>
        /// <returns></returns>
        public Visual GetVisual()
        {
            return BookCovers.Layout(this);
        }
    }
}
