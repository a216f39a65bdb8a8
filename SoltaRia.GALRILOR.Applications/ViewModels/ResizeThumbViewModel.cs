/*
 * Regenerates thumbnails for a list of books the caller sets. Start goes through the books on the
 * calling thread, runs ItemService.Load on each, takes the front cover file when it exists and
 * otherwise the current thumbnail, and scales it to ThumbHeight with Thumbnails.Create. Done
 * counts the books handled for the view's progress; all changes are saved once after the loop and
 * the window closes.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Makes the thumbnails of the selected books again at the height chosen, from their front
    /// covers or, where the cover file is missing, from the thumbnails themselves.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class ResizeThumbViewModel : ViewModel<IResizeThumbView>
    {
        private readonly ItemService itemService;
        private int done;

        [ImportingConstructor]
        public ResizeThumbViewModel(IResizeThumbView view, ItemService itemService) : base(view)
        {
            this.itemService = itemService;
            StartCommand = new DelegateCommand(Start);
        }

        /// <summary>
        /// Empty by default, in which case Start only saves and closes.
        /// </summary>
        public IList<Book> Books { get; set; } = new List<Book>();

        public int ThumbHeight { get; set; } = Thumbnails.DefaultHeight;

        public int Done
        {
            get { return done; }
            private set { SetProperty(ref done, value); }
        }

        public ICommand StartCommand { get; }

        public void ShowDialog(object owner)
        {
            ViewCore.FocusFirstControl();
            ViewCore.ShowDialog(owner);
        }

        private void Start()
        {
            // Done restarts at zero and rises by one per book, whether or not the book had an
            // image.
            Done = 0;
            foreach (Book book in Books)
            {
                itemService.Load(book);
                byte[] image = book.FrontCoverLocationExist ? File.ReadAllBytes(book.FrontCoverLocation) : book.Thumb;
                // A book with neither a cover file nor a thumbnail is left unchanged.
                if (image != null)
                {
                    book.Thumb = Thumbnails.Create(image, ThumbHeight);
                }
                Done++;
            }
            // One SaveChanges for all books, after the loop.
            itemService.SaveChanges();
            ViewCore.Close();
        }
    }
}
