/*
 * Contract for a plugin with a name and key that searches for a book by ISBN.
 */
using MeltaDex.ReaderService.Models;

namespace AmazonHelper
{
    public interface ICheckISBNPlugin
    {
        string Name { get; set; }
        BaseBook Search(string isbn);
        string Key { get; set; }
    }
}
