using System.Runtime.InteropServices;
using MeltaDex.Reader.ViewModels;

namespace MeltaDex.Reader.Helpers
{
    /// <summary>
    /// The page script's window.external in HTML5 mode: the script reports its pages here, asks for
    /// the next or previous chapter past its last or first page, and shows a clicked picture.
    /// </summary>
    [ComVisible(true)]
    public class ScriptingHelper
    {
        private readonly HtmlBookViewModel viewModel;

        public ScriptingHelper(HtmlBookViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public void SetPages(int page, int total)
        {
            viewModel.CurrentPage = page.ToString();
            viewModel.TotalPages = total.ToString();
        }

        public void NextChapter()
        {
            viewModel.NextChapter();
        }

        public void PreviousChapter()
        {
            viewModel.PreviousChapter();
        }

        /// <param name="path">The picture's path relative to the book's folder, a file path, or a data URI.</param>
        public void ShowHtmlImage(string path)
        {
            viewModel.ShowHtmlImage(path);
        }
    }
}
