using System.Windows.Documents;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox
{
    /// <summary>
    /// Turns the text of a rich text box's document into a string and back.
    /// </summary>
    public interface ITextFormatter
    {
        string GetText(FlowDocument document);

        void SetText(FlowDocument document, string text);
    }
}
