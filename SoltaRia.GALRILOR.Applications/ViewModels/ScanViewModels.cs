/*
 * Lets the user scan a folder for book files not yet in the library and add the chosen ones. The
 * extension list comes from two settings lists, the checked names and all known names; toggling an
 * ExtensionItem writes both lists back and rescans, and AddExtensionViewModel appends a new
 * extension to both before the scan list reloads them. Each scan collects the locations of the
 * library's files and lets BookScanner.Scan list the rest; Add hands the checked items to
 * BookScanner.Add and saves the settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Foundation;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// An extension of book files the scan looks for when checked.
    /// </summary>
    public class ExtensionItem : Model
    {
        /// <summary>
        /// Called only after IsChecked really changes, never for a set to the same value or from
        /// the constructor.
        /// </summary>
        private readonly Action changed;
        private bool isChecked;

        public ExtensionItem(string name, bool isChecked, Action changed)
        {
            Name = name;
            this.isChecked = isChecked;
            this.changed = changed;
        }

        public string Name { get; }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (SetProperty(ref isChecked, value))
                {
                    changed();
                }
            }
        }
    }

    /// <summary>
    /// The books found by scanning a folder for files of the checked extensions (kept in the
    /// settings); the ones left checked are added to the library with their files.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class ScanListViewModel : ModalDialogViewModel<IScanListView>
    {
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;
        private readonly IUserSettingsService settings;
        private readonly ExportFactory<AddExtensionViewModel> addExtensionFactory;
        private bool isIsbnRetrieve;
        private IList<ExtensionItem> extensions;
        private IList<ScanItem> items = new List<ScanItem>();

        [ImportingConstructor]
        public ScanListViewModel(IScanListView view, IEntityService entityService, SelectionService selectionService, IUserSettingsService settings,
            ExportFactory<AddExtensionViewModel> addExtensionFactory) : base(view)
        {
            this.entityService = entityService;
            this.selectionService = selectionService;
            this.settings = settings;
            this.addExtensionFactory = addExtensionFactory;
            AddCommand = new DelegateCommand(Add);
            CheckAllCommand = new DelegateCommand(() => Check(true));
            UncheckAllCommand = new DelegateCommand(() => Check(false));
            AddExtensionCommand = new DelegateCommand(AddExtension);
            LoadExtensions();
        }

        public ICommand AddCommand { get; }

        public ICommand CheckAllCommand { get; }

        public ICommand UncheckAllCommand { get; }

        public ICommand AddExtensionCommand { get; }

        public string Folder { get; set; }

        public IList<ExtensionItem> Extensions
        {
            get { return extensions; }
            private set { SetProperty(ref extensions, value); }
        }

        public bool IsGroup
        {
            // The grouping choice lives in the settings; changing it rescans at once.
            get { return settings.IsGroupScanBooks; }
            set { settings.IsGroupScanBooks = value; Scan(); }
        }

        public bool IsIsbnRetrieve
        {
            // Kept only for this dialog, not in the settings; changing it rescans at once.
            get { return isIsbnRetrieve; }
            set { isIsbnRetrieve = value; Scan(); }
        }

        public IList<ScanItem> Items
        {
            get { return items; }
            private set { SetProperty(ref items, value); }
        }

        /// <summary>
        /// Finds the files of the checked extensions under the folder that the library lacks.
        /// </summary>
        public void Scan()
        {
            // Nothing is scanned without an existing folder; the previous Items stay.
            if (string.IsNullOrEmpty(Folder) || !Directory.Exists(Folder))
            {
                return;
            }
            // Include loads each file's drive in the same query, and AsEnumerable moves to memory
            // so BookLocation is read from the loaded objects. The set ignores case, so
            // "C:\Books\a.PDF" and "c:\books\a.pdf" count as the same file.
            var libraryFiles = new HashSet<string>(entityService.Entities.BookFiles.Include(f => f.Drive).AsEnumerable().Select(f => f.BookLocation), StringComparer.OrdinalIgnoreCase);
            Items = BookScanner.Scan(Folder, Extensions.Where(e => e.IsChecked).Select(e => e.Name), IsGroup, IsIsbnRetrieve, libraryFiles);
        }

        private void LoadExtensions()
        {
            // Checked names come first and the known names follow, merged ignoring case; an
            // extension is checked when it is in the checked list. Example: checked ".pdf", known
            // ".PDF" and ".epub" give ".pdf" checked and ".epub" unchecked.
            var checkedNames = settings.ExtensionChecked?.Cast<string>() ?? Enumerable.Empty<string>();
            Extensions = checkedNames.Union(settings.Extension?.Cast<string>() ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase)
                .Select(e => new ExtensionItem(e, checkedNames.Contains(e, StringComparer.OrdinalIgnoreCase), ExtensionChanged)).ToList();
        }

        /// <summary>
        /// Keeps the checked extensions in the settings; an unchecked one stays among the known
        /// extensions.
        /// </summary>
        private void ExtensionChanged()
        {
            // Both lists are rewritten from the current items, so an unchecked extension leaves
            // the checked list but stays in the known one.
            settings.ExtensionChecked = Collection(Extensions.Where(e => e.IsChecked).Select(e => e.Name));
            settings.Extension = Collection(Extensions.Select(e => e.Name));
            Scan();
        }

        private void AddExtension()
        {
            using (var export = addExtensionFactory.CreateExport())
            {
                export.Value.ShowDialog(View);
            }
            // The dialog has written the settings, so the extensions are read again from them
            // before the folder is rescanned.
            LoadExtensions();
            Scan();
        }

        private void Check(bool isChecked)
        {
            foreach (ScanItem item in Items)
            {
                // Changes the items in place; the Items list itself is not replaced.
                item.IsChecked = isChecked;
            }
        }

        private void Add()
        {
            // Only checked items are added; saving the settings then also keeps the extension and
            // grouping choices made in this dialog.
            BookScanner.Add(entityService.Entities, Items.Where(i => i.IsChecked));
            settings.Save();
            selectionService.Reload();
            ViewCore.Close();
        }

        /// <summary>
        /// Builds the StringCollection type in which the settings keep their lists.
        /// </summary>
        internal static StringCollection Collection(IEnumerable<string> names)
        {
            var collection = new StringCollection();
            collection.AddRange(names.ToArray());
            return collection;
        }
    }

    /// <summary>
    /// Adds an extension to the ones the scan knows, checked.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddExtensionViewModel : ModalDialogViewModel<IAddExtensionView>
    {
        private readonly IUserSettingsService settings;

        [ImportingConstructor]
        public AddExtensionViewModel(IAddExtensionView view, IUserSettingsService settings) : base(view)
        {
            this.settings = settings;
            AddCommand = new DelegateCommand(Add);
        }

        public ICommand AddCommand { get; }

        public string Extension { get; set; }

        private void Add()
        {
            // Example: " *.PDF " becomes ".pdf" and "epub" becomes ".epub". An empty entry, or one
            // of dots only once leading stars are removed, adds nothing.
            string extension = (Extension ?? string.Empty).Trim().TrimStart('*').ToLowerInvariant();
            if (extension.Trim('.').Length > 0)
            {
                extension = "." + extension.TrimStart('.');
                var known = settings.Extension?.Cast<string>() ?? Enumerable.Empty<string>();
                var checkedNames = settings.ExtensionChecked?.Cast<string>() ?? Enumerable.Empty<string>();
                // The extension goes into both lists, so it shows as checked; Distinct keeps an
                // identical entry from being listed twice.
                settings.Extension = ScanListViewModel.Collection(known.Append(extension).Distinct());
                settings.ExtensionChecked = ScanListViewModel.Collection(checkedNames.Append(extension).Distinct());
                settings.Save();
            }
            // Closes whether or not anything was added.
            ViewCore.Close();
        }
    }
}
