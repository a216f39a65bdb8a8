using MeltaDex.ReaderService.IModels;

namespace MeltaDex.Reader.Common
{
    /// <summary>
    /// The kinds of message the reader publishes on the event aggregator.
    /// </summary>
    public enum Messages
    {
        /// <summary>
        /// Asks the host to open the book file of the message.
        /// </summary>
        ViewBook,

        /// <summary>
        /// The chapter of the message is the one shown; the contents mark it.
        /// </summary>
        SelectChapter,

        /// <summary>
        /// Asks the host to add the book file of the message to its library.
        /// </summary>
        AddToLibrary
    }

    public class BookMessage
    {
        public BookMessage(Messages messages, string filePath)
        {
            Messages = messages;
            FilePath = filePath;
        }

        public Messages Messages { get; set; }

        public string FilePath { get; set; }
    }

    public class ChapterMessage
    {
        public ChapterMessage(Messages messages, IBookChapter chapter)
        {
            Messages = messages;
            Chapter = chapter;
        }

        public Messages Messages { get; set; }

        public IBookChapter Chapter { get; set; }
    }
}
