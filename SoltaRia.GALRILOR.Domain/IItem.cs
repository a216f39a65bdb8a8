namespace SoltaRia.GALRILOR.Domain
{
    /// <summary>
    /// An entry of the library that lists show by name: a book, an author, a genre, a drive ...
    /// </summary>
    public interface IItem
    {
        string Name { get; set; }

        bool HasErrors { get; }

        void Refresh();
    }

    /// <summary>
    /// A folder under a drive, shown as a child of the drive in the location tree.
    /// </summary>
    public interface ILocationDirectory
    {
    }
}
