namespace MeltaDex.Reader.ViewModels
{
    /// <summary>
    /// The keyboard shortcuts popup of HTML5 mode; only its view differs.
    /// </summary>
    public class Html5KeyboardShortcutsViewModel : KeyboardShortcutsViewModel
    {
        public Html5KeyboardShortcutsViewModel(HtmlBookViewModel htmlBookViewModel)
            : base(htmlBookViewModel)
        {
        }
    }
}
