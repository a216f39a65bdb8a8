using System.ComponentModel;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The open library. PropertyChanged tells when another library is opened.
    /// </summary>
    public interface IEntityService : INotifyPropertyChanged
    {
        BookLibraryEntities Entities { get; }

        string LibraryPath { get; }
    }
}
