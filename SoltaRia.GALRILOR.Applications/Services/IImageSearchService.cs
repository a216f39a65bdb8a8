using System.Collections.Generic;
using System.Threading.Tasks;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The web image search: the addresses of the pictures found for the words, best first.
    /// </summary>
    public interface IImageSearchService
    {
        Task<IList<string>> SearchAsync(string terms);
    }
}
