/*
 * A MEF-exported book model for a CD case: the back cover gets an empty brush instead of the
 * resource image, and ResizeBook always sizes the model as an album.
 */
using System.ComponentModel.Composition;
using System.Windows.Media;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    [Export(typeof(ICdCase3DModel))]
    public class CdCase3DModel : Book3DModelBase, ICdCase3DModel
    {
        public ImageBrush BackCoverBack { get; set; }

        [ImportingConstructor]
        public CdCase3DModel(IBook3DView view)
            : base(view)
        {
        }

        protected override void SetBindingBackCover()
        {
            // An ImageBrush with no ImageSource, so the back face shows no image.
            BackCover = new ImageBrush();
        }

        /// <summary>
        /// A CD case has the size of an album, whatever the book's size.
        /// </summary>
        public override void ResizeBook(Book book,bool isAlbum)
        {
            base.ResizeBook(book, true);
        }
    }
}
