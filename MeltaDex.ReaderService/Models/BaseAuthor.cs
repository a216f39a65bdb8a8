namespace MeltaDex.ReaderService.Models
{
    /// <summary>
    /// An author as a web source names it, with the picture the source shows, if any.
    /// </summary>
    public class BaseAuthor
    {
        public BaseAuthor()
        {
        }

        public BaseAuthor(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public byte[] ImageBytes { get; set; }
    }
}
