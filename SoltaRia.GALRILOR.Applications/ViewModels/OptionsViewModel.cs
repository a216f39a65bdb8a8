/*
 * Copies the five custom field names from the user settings when created, lets the window edit the
 * copies, and writes them back and saves only in Save, so closing the window any other way
 * discards the edits. The library location comes from the entity service and is only shown.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The options: the names of the book's five custom fields, and where the library is.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class OptionsViewModel : ViewModel<IOptionsView>
    {
        private readonly IUserSettingsService settings;
        private readonly IEntityService entityService;

        [ImportingConstructor]
        public OptionsViewModel(IOptionsView view, IUserSettingsService settings, IEntityService entityService) : base(view)
        {
            this.settings = settings;
            this.entityService = entityService;
            Custom1 = settings.Custom1;
            Custom2 = settings.Custom2;
            Custom3 = settings.Custom3;
            Custom4 = settings.Custom4;
            Custom5 = settings.Custom5;
            SaveCommand = new DelegateCommand(Save);
        }

        public string Custom1 { get; set; }

        public string Custom2 { get; set; }

        public string Custom3 { get; set; }

        public string Custom4 { get; set; }

        public string Custom5 { get; set; }

        public string DataBasePath => entityService.LibraryPath;

        /// <summary>
        /// Folder part of the library path, for example "C:\Books\library.sdf" gives "C:\Books".
        /// </summary>
        public string DataBaseFolder => Path.GetDirectoryName(entityService.LibraryPath);

        public ICommand SaveCommand { get; }

        public void Save()
        {
            // All five names are written before a single Save persists them.
            settings.Custom1 = Custom1;
            settings.Custom2 = Custom2;
            settings.Custom3 = Custom3;
            settings.Custom4 = Custom4;
            settings.Custom5 = Custom5;
            settings.Save();
            ViewCore.Close();
        }
    }
}
