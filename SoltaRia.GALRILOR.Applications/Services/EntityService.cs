/*
 * Shared holder of the open library's entities and the path of its file; each setter raises a
 * change notification through SetProperty.
 */
using System.ComponentModel.Composition;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    [Export(typeof(IEntityService)), Export]
    internal class EntityService : Model, IEntityService
    {
        private BookLibraryEntities entities;
        private string libraryPath;

        public BookLibraryEntities Entities
        {
            get { return entities; }
            set { SetProperty(ref entities, value); }
        }

        public string LibraryPath
        {
            get { return libraryPath; }
            set { SetProperty(ref libraryPath, value); }
        }
    }
}
