using Caliburn.Micro;

namespace Kindlian
{
    /// <summary>
    /// The book editor, registered with the container; its view is BookEditView.
    /// </summary>
    public class BookEditViewModel : Screen
    {
    }
}
