/*
 * Reads and writes a whole FlowDocument as plain text through a TextRange that spans from its
 * start to its end.
 */
using System.Windows.Documents;
using System.Windows;
using System.Security.Permissions;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox
{
    public class RtfFormatter:ITextFormatter
    {
        public string GetText(FlowDocument document)
        {
            return new TextRange(document.ContentStart, document.ContentEnd).Text;
        }

        public void SetText(FlowDocument document, string text)
        {
            TextRange range = new TextRange(document.ContentStart, document.ContentEnd);
            // Assigning Text replaces all existing content, formatting included.
            range.Text = text;
 
        }
    }
}
