namespace MeltaDex.Core
{
    /// <summary>
    /// Kinds of errors the OPDS client reports through the event aggregator.
    /// </summary>
    public enum Messages
    {
        FeedLoadingError,
        ViewReader
    }

    /// <summary>
    /// An error of the given kind with its text, for whoever shows errors to the user.
    /// </summary>
    public class ErrorMessage
    {
        public ErrorMessage(Messages messages, string message)
        {
            this.Messages = messages;
            this.Message = message;
        }

        public Messages Messages { get; set; }

        public string Message { get; set; }
    }
}
