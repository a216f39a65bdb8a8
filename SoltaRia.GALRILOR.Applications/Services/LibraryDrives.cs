using System;
using System.IO;
using System.Linq;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    public static class LibraryDrives
    {
        /// <summary>
        /// The library's drive of the path's root, among the drives added and those stored; a new
        /// one is added when the library has none there.
        /// </summary>
        public static Drive DriveAt(this BookLibraryEntities entities, string path)
        {
            string root = Path.GetPathRoot(path);
            return entities.Drives.Local.Concat(entities.Drives).FirstOrDefault(d => string.Equals(d.Letter, root, StringComparison.OrdinalIgnoreCase))
                ?? entities.Drives.Add(new Drive { Letter = root, Name = root });
        }
    }
}
