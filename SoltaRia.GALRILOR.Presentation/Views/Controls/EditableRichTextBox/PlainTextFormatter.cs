using System.Linq;
using System.Windows.Documents;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox
{
    public class PlainTextFormatter : ITextFormatter
    {
        /// <summary>
        /// The document's text, its paragraphs on lines of their own; the document is left as it
        /// is.
        /// </summary>
        public string GetText(FlowDocument document)
        {
            TextRange textRange = new TextRange(document.ContentStart, document.ContentEnd);
            // The range ends every paragraph with a line break, the last one too.
            return textRange.Text.TrimEnd('\r', '\n');
        }

        public void SetText(FlowDocument document, string text)
        {
            FlowDocument result = new FlowDocument();
            result.Blocks.Clear();

            Paragraph paragraph = new Paragraph();
            result.Blocks.Add(paragraph);
            // The whole string becomes one Run in one paragraph, and newlines are not split into
            // paragraphs.
            paragraph.Inlines.Add(new Run(text));

            document.Blocks.Clear();
            // Copies the blocks so the loop does not change the collection it enumerates.
            var blocks = result.Blocks.ToList();
            foreach (var block in blocks)
            {
                // Removed first because a block belongs to only one document at a time.
                result.Blocks.Remove(block);
                document.Blocks.Add(block);
            }
        }
    }
}
