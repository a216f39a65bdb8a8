using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using SoltaRia.GALRILOR.Domain;
using System.ComponentModel.Composition;
using System.Windows.Media;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Логика взаимодействия для FrontImageControl.xaml
    /// </summary>
    [Export(typeof(IFrontImageControl))]
    public partial class FrontImageControl : System.Windows.Controls.UserControl, IFrontImageControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FrontImageControl" /> class.
        /// </summary>
        public FrontImageControl()
        {
            // MEF builds this control through the parameterless constructor because the class is
            // exported as IFrontImageControl. InitializeComponent loads the markup, which declares
            // no child elements, so the control starts empty.
            InitializeComponent();
        }
        /// <summary>
        /// Inits the specified book.
        /// </summary>
        /// <param name="book">The book.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public void Init(Book book, double width, double height)
        {
            // A book without a cover picture gets a plain cover with its title and authors.
            Width = width;
            Height = height;
            coverImage.Source = BookCovers.Load(book.FrontCoverLocation, book.Thumb);
            txtTitle.Text = book.Title;
            txtAuthors.Text = book.AuthorsLine;
            titlePanel.Visibility = coverImage.Source == null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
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
