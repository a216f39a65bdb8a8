/*
 * Reads and writes a FlowDocument as plain text: both methods build a TextRange over the whole
 * document, GetText returns its text without formatting, and SetText replaces everything in it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Security.Permissions;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox
{
    public class XamlFormatter:ITextFormatter
    {
        public string GetText(FlowDocument document)
        {

            TextRange range = new TextRange(document.ContentStart, document.ContentEnd);
            return range.Text;
        }

        public void SetText(FlowDocument document, string text)
        {
            
            TextRange range = new TextRange(document.ContentStart, document.ContentEnd);
            // Earlier blocks and their formatting are removed, and the document is left holding
            // only the given text.
            range.Text = text;
         }
    }
}
