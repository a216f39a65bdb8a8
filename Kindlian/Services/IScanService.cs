/*
 * Declares scanning, copying a source directory, and scanning one file into a Book.
 */
namespace Kindlian.Services
{
    public interface IScanService
    {
        void Scan();

        void Copy(string sourceDirectory);

        Kindlian.Domain.Book ScanFile(string filepath);
    }
}
