using System;
using System.ComponentModel.Composition;
using System.IO;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Domain.Data;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// Opens the library the settings name, creates it when the file does not exist yet, and
    /// switches to another library file on the user's choice.
    /// </summary>
    [Export]
    internal class EntityController
    {
        private readonly EntityService entityService;
        private readonly IUserSettingsService settings;
        private readonly IQuestionService questionService;

        [ImportingConstructor]
        public EntityController(EntityService entityService, IUserSettingsService settings, IQuestionService questionService)
        {
            this.entityService = entityService;
            this.settings = settings;
            this.questionService = questionService;
        }

        public static string DefaultLibraryPath => Path.Combine(Constants.AEMDATA_PATH, "GALRILOR.sdf");

        public void Initialize()
        {
            Open(string.IsNullOrEmpty(settings.LastOpenedDB) ? DefaultLibraryPath : settings.LastOpenedDB);
        }

        /// <summary>
        /// The main menu's Open: the library file the user picks replaces the open one.
        /// </summary>
        public void OpenLibrary()
        {
            string path = questionService.OpenSDFFile(Properties.Resources.OpenLibrary);
            if (!string.IsNullOrEmpty(path))
            {
                Open(path);
            }
        }

        /// <summary>
        /// Opens the library file, making a new one when none exists. A file that can't be opened
        /// as a library is reported, and the library open before stays open.
        /// </summary>
        public bool Open(string path)
        {
            BookLibraryEntities entities;
            try
            {
                if (!File.Exists(path))
                {
                    LibraryFile.Create(path);
                }
                entities = new BookLibraryEntities(LibraryFile.GetConnectionString(path));
            }
            catch (Exception e)
            {
                questionService.ShowError(string.Format(Properties.Resources.LibraryNotOpened, path, e.GetBaseException().Message));
                return false;
            }

            entityService.Entities?.Dispose();
            entityService.Entities = entities;
            entityService.LibraryPath = path;
            settings.LastOpenedDB = path;
            settings.Save();
            return true;
        }

        public void Shutdown()
        {
            entityService.Entities?.Dispose();
        }
    }
}
