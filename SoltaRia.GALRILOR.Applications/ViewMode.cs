namespace SoltaRia.GALRILOR.Applications
{
    /// <summary>
    /// How the book list shows the books: table, list, thumbnails or a wall of covers.
    /// </summary>
    public enum ViewMode
    {
        Table,
        List,
        Wrap,
        Wall
    }
}
