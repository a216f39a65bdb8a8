using System.Linq;
using System.Text;
using System.Windows.Documents;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox
{
    public class PlainTextFormatter : ITextFormatter
    {
        public string GetText(FlowDocument document)
        {
            TextRange textRange = new TextRange(document.ContentStart, document.ContentEnd);
            StringBuilder result = new StringBuilder();
            for (TextPointer position = document.ContentStart; position != null && position.CompareTo(document.ContentEnd) <= 0;
                 position = position.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (position.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.ElementEnd)
                {
                    if (position.Paragraph != null)
                    {
                        // This inserts a line break into the document itself, so GetText changes
                        // the document it reads.
                        position = position.InsertLineBreak().GetNextInsertionPosition(LogicalDirection.Forward);
                        if (position == null)
                            break;
                        // Appends the text from the start of the current line up to the position.
                        TextPointer lineStart = position.GetLineStartPosition(0);
                        if (lineStart != null)
                            result.Append(new TextRange(lineStart, position).Text);
                    }
                }
            }

            return result.ToString();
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
