/*
 * Code-behind for the book edit dialog: it holds the BookViewModel taken from the DataContext and
 * routes input to it. Keystrokes into the ISBN and numeric fields are filtered before they reach
 * the text boxes, and files dragged over the window or over either cover are accepted by
 * extension. A clipboard image can be written to disk as a cover. Drop handlers and the paste
 * button call the view model's image and lookup methods, and closing saves the window position
 * through the same view model.
 */
using System;
using System.IO;
using System.Windows;
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.ViewModels;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Domain;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media.Imaging;


namespace SoltaRia.GALRILOR.Presentation.Views
{
    [Export(typeof (IBookView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BookWindow : Window, IBookView
    {
        private BookViewModel viewModel;

        public BookWindow()
        {
            InitializeComponent();
        }

        private void BookWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The direct cast throws if the DataContext is set to anything other than a
            // BookViewModel or null.
            viewModel = (BookViewModel)DataContext;
        }

        public void FocusFirstControl()
        {
            txtTitle.Focus();
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }


        private void TxtISBN_10_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled stops the typed text from entering the box; for example
            // "12X" passes, while "12-" is blocked because of the hyphen.
            e.Handled = !AreAllValidNumericCharsandX(e.Text);

        }

        private bool AreAllValidNumericCharsandX(string str)
        {
            foreach (char c in str)
            {
                // Char.IsNumber also accepts Unicode number characters other than 0 to 9, and an
                // empty string yields true.
                if (!(Char.IsNumber(c) || c == 'X' || c == 'x'))
                    return false;
            }
            return true;
        }


        private void SpTextBlock_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same filter without X, so only number characters get through.
            e.Handled = !AreAllValidNumericChars(e.Text);

        }
        private bool AreAllValidNumericChars(string str)
        {
            foreach (char c in str)
            {
                if (!(Char.IsNumber(c)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the window position on every close attempt; closing is never cancelled here.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            viewModel?.SaveWindowPosition();
            base.OnClosing(e);
        }

        #region Drag&Drop

        private void BookWindow_OnDragOver(object sender, DragEventArgs e)
        {
            // Only the first dropped file is checked, and the extension comparison is
            // case-sensitive, so a file ending .EPUB shows the no-drop cursor.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && Path.GetExtension(((string[]) e.Data.GetData(DataFormats.FileDrop))[0]) == ".epub")
            {
                e.Handled = true;
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void BookWindow_OnDrop(object sender, DragEventArgs e)
        {
            // The drop's data is not read; the action depends only on which tab is open, and tabs
            // other than these two ignore the drop.
            TabItem ti = (TabItem)tabBookEdit.SelectedItem;
            switch (ti.Name)
            {
                case "tiDescr":
                    viewModel.GetBookFromWeb(null);
                    break;
                case "tiToc":
                    viewModel.PublisherLink_WebSite();
                    break;
            }
        }

        private void BackCover_DragOver(object sender, DragEventArgs e)
        {

            // Same rule as the window's DragOver but for .png; marking it handled keeps the
            // window-level handler, which would set None for a .png, from overriding the effect.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && Path.GetExtension(((string[]) e.Data.GetData(DataFormats.FileDrop))[0]) == ".png")
            {
                e.Handled = true;
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

        }

        /// <summary>
        /// Passes the raw FileDrop payload, a string array, to the view model unchanged. Only a
        /// .png is taken, as in DragOver; the window's .epub drop does not reach the cover.
        /// </summary>
        private void BackCover_Drop(object sender, DragEventArgs e)
        {
            if (!IsPngDrop(e))
                return;
            e.Handled = true;
            viewModel.ChangeBookBackImage(e.Data.GetData(DataFormats.FileDrop));
        }

        private void FrontCover_DragOver(object sender, DragEventArgs e)
        {

            if (e.Data.GetDataPresent(DataFormats.FileDrop) && Path.GetExtension(((string[])e.Data.GetData(DataFormats.FileDrop))[0]) == ".png")
            {
                e.Handled = true;
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

        }

        private void FrontCover_Drop(object sender, DragEventArgs e)
        {
            if (!IsPngDrop(e))
                return;
            // Handled stops the routed Drop from reaching outer handlers that skip handled events,
            // such as a window-level drop handler.
            e.Handled = true;
            viewModel.ChangeBookImage(e.Data.GetData(DataFormats.FileDrop));
        }

        private static bool IsPngDrop(DragEventArgs e)
        {
            // Only the first file in the FileDrop array decides, so a multi-file drop whose first
            // entry is a .png passes.
            return e.Data.GetDataPresent(DataFormats.FileDrop) && Path.GetExtension(((string[])e.Data.GetData(DataFormats.FileDrop))[0]) == ".png";
        }

        /// <summary>
        /// An image on the clipboard is saved as a .png beside the book's files and becomes the
        /// cover of the side whose Paste button was pressed.
        /// </summary>
        private void PasteCover_Click(object sender, RoutedEventArgs e)
        {
            if (!Clipboard.ContainsImage())
                return;
            // The button that raised the click picks the side: the back-cover button means back,
            // and any other sender means front.
            bool back = sender == tcbtnCopyBackCoverfromClipboard;
            string path = viewModel.CoverPath(back, ".png");
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(Clipboard.GetImage()));
            // File.Create overwrites any existing file at the path the view model chose; the
            // stream is closed before the view model is told, so the image is fully written when
            // it reads the path.
            using (var stream = File.Create(path))
                encoder.Save(stream);
            if (back)
                viewModel.ChangeBookBackImage(path);
            else
                viewModel.ChangeBookImage(path);
        }



        #endregion

    }
}
