/*
 * Describes a book converter from several input extensions to one output extension, with a log and
 * synchronous or asynchronous conversion.
 */
using System;
using System.Text;
using System.Threading.Tasks;

namespace Kindlian.FormatConverters
{
    public interface IBookFormatConverter
    {
        string FilePath { get; set; }

        StringBuilder Log { get; set; }

        string OutputExtension { get; }

        string[] InputExtension { get; }

        Task<string> ConvertAsync(string filepat);

        string Convert();
    }
}
