/*
 * Manages the user's list of OPDS catalogs. When the screen initializes, it reads the list from an
 * XML file at the configured OPDSPath and wraps each catalog in a CatalogViewModel; the whole list
 * is written back after each add, remove or kept edit. Edit and Add show EditCatalogView through
 * the catalog's own Show method and finish in a ViewClosingFinished handler that reads
 * DialogResult. Remove asks for confirmation in a MahApps message dialog. The class also
 * subscribes to the event aggregator, so an OPDSCatalogMessage asking to edit or remove a catalog
 * selects it and runs the same path. If reading the file fails, readError is set and every later
 * save fails with that message.
 */
using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Xml.Serialization;
    using MeltaDex.Core;
    using MeltaDex.Core.Data;
    using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Models;
    using MeltaDex.OPDS.Strings;
    using MeltaDex.OPDS.Views;
    using Caliburn.Micro;
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;
using Action = System.Action;

namespace MeltaDex.OPDS.ViewModels
{
    public class CatalogsViewModel : Screen, IHandle<OPDSCatalogMessage>
    {
        public CatalogsViewModel()
        {
            // With no event aggregator registered, the null-conditional call skips the
            // subscription, and catalog messages are not received.
            IoC.Get<IEventAggregator>()?.Subscribe(this);
            // The command acts on its parameter when that is a CatalogViewModel, otherwise on the
            // selection; with neither, nothing opens.
            OpenCatalog = new DelegateCommand(o => ((o as CatalogViewModel) ?? SelectedCatalog)?.Open());
        }

        private CatalogViewModel selectedCatalog;
        /// <summary>
        /// Only Deserialize sets this, and nothing here resets it, so after one failed read every
        /// Serialize call refuses to write.
        /// </summary>
        private string readError;
        private ContinuousCollection<CatalogViewModel> catalogs;

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
        }

        protected override Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            LoadCatalogs();

            return base.OnInitializeAsync(cancellationToken);
        }

        private void LoadCatalogs()
        {
            // Clearing first keeps a repeated load from duplicating entries.
            Catalogs.Clear();
            // Deserialize returns null when reading fails, so an unreadable file gives an empty
            // list; its error is reported and the file is not saved over (see Serialize).
            foreach (var c in Deserialize() ?? new List<OPDSCatalog>())
            {
                Catalogs.Add(new CatalogViewModel(c));
            }
        }

        #region Edit catalog

        /// <summary>
        /// Caliburn treats CanEdit as the guard for the Edit action; the SelectedCatalog setter
        /// raises its change so the guard updates.
        /// </summary>
        public bool CanEdit => SelectedCatalog != null;


        public async void Edit(object o1)
        {
            var catalog = new EditCatalogView();
            // Edit relies on a selection existing; HandleAsync sets SelectedCatalog before calling
            // it.
            var vm = SelectedCatalog;
            string title;
            string url;

            // The original title and URL are captured before the dialog opens so FinishEdit can
            // put them back if the edit is cancelled.
            title = vm.Title;
            url = vm.Url;
            // The handler runs once, when this dialog closes.
            vm.ViewClosingFinished += (o, e) => FinishEdit(vm, title, url);
            await vm.Show(catalog);
        }

        /// <summary>
        /// Puts the old values back when the dialog was cancelled; saves the list when the edit is
        /// kept.
        /// </summary>
        public void FinishEdit(CatalogViewModel vm, string title, string url)
        {
            if (!vm.DialogResult)
            {
                vm.Title = title;
                vm.Url = url;
            }
            else
            {
                // The whole list is rewritten, not just the edited catalog.
                Serialize(Catalogs.Select(c => c.Catalog));
            }
        }

        #endregion Edit catalog

        #region Add and Remove catalog

        public bool CanRemove => SelectedCatalog != null;

        public async void Remove(CatalogViewModel catalog)
        {
            // The cast yields null when the main window is not a MetroWindow.
            var metroWindow = (Application.Current.MainWindow as MetroWindow);
            var dialogSettings = new MetroDialogSettings()
            {
                CustomResourceDictionary = new ResourceDictionary()
                {
                    Source = new Uri("pack://application:,,,/Themes/MaterialDesignThemeDialog.xaml" )
                },
            };

            // The confirmation shows the catalog's title in quotes; only the affirmative button
            // removes it.
            MessageDialogResult result = await DialogManager.ShowMessageAsync(metroWindow , Strings.Strings.RemoveCatalog, $"'{catalog.Title}'",
                MessageDialogStyle.AffirmativeAndNegative ,dialogSettings);
            if (result == MessageDialogResult.Affirmative)
            {
                RemoveCatalog(catalog);
            }
        }

        public void RemoveCatalog(CatalogViewModel catalog)
        {
            // Remove returns false for a catalog not in the list, and then the file is not
            // rewritten.
            if (Catalogs.Remove(catalog))
                Serialize( Catalogs.Select(c => c.Catalog));
        }

        public async void Add()
        {
            // A new empty catalog is edited in the same dialog; it is added to the list only if
            // the dialog is accepted.
            var catalog = new OPDSCatalog();
            var view = new EditCatalogView();
            var vm = new CatalogViewModel(catalog);

           vm.ViewClosingFinished += (o, e) =>
           {
               if (vm.DialogResult)
               {
                   if (AddCatalog(vm))
                   {
                       ViewModelBinder.Bind(vm, new CatalogView(), null);
                   }
                   else
                   {
                       var metroWindow = (Application.Current.MainWindow as MetroWindow);
                       var dialogSettings = new MetroDialogSettings()
                       {
                           CustomResourceDictionary = new ResourceDictionary()
                           {
                               Source = new Uri("pack://application:,,,/Themes/MaterialDesignThemeDialog.xaml" )
                           },
                       };
                       // The duplicate warning is not awaited, so the closing handler returns
                       // right away.
                       DialogManager.ShowMessageAsync(metroWindow, Strings.Strings.CatalogExists, Strings.Strings.CatalogAlreadyExists, MessageDialogStyle.Affirmative, dialogSettings);
                   }
               }
           };
          await vm.Show(view);
        }

        /// <summary>
        /// Adds the catalog and saves the list, unless a catalog with its URL is listed already.
        /// </summary>
        public bool AddCatalog(CatalogViewModel vm)
        {
            // URLs that differ only in letter case count as the same catalog, so the new one is
            // rejected.
            if (!Catalogs.All(c => !string.Equals(c.Url, vm.Url, StringComparison.InvariantCultureIgnoreCase)))
                return false;
            Catalogs.Add(vm);
            // AddCatalog reports true once the item is in the list, whatever Serialize returns.
            Serialize(Catalogs.Select(c => c.Catalog));
            return true;
        }
        #endregion Add and Remove catalog
 
        public void RefreshView()
        {
        }

        public CatalogViewModel SelectedCatalog
        {
            get => selectedCatalog;
            set
            {
                selectedCatalog = value;
                NotifyOfPropertyChange();
                // Raising CanEdit and CanRemove here keeps the Edit and Remove guards in step with
                // the selection.
                NotifyOfPropertyChange(() => CanEdit);
                NotifyOfPropertyChange(() => CanRemove);
            }
        }

        /// <summary>
        /// One serializer for the OPDSCatalogs root type is shared by all reads and writes.
        /// </summary>
        public static readonly XmlSerializer Serializer = new XmlSerializer(typeof(OPDSCatalogs));

        public List<OPDSCatalog> Deserialize()
        {
            try
            {
                // A missing file means no catalogs yet and gives an empty list; this is different
                // from the null returned on a read error.
                if (File.Exists(IoC.Get<IOPDSSettings>().OPDSPath))
                {
                    using (TextReader reader = new StreamReader(IoC.Get<IOPDSSettings>().OPDSPath))
                    {
                        // If the root element does not deserialize to OPDSCatalogs, the result is
                        // null without an exception, and readError stays unset.
                        return (Serializer.Deserialize(reader) as OPDSCatalogs)?.Catalogs;
                    }
                }

                return new List<OPDSCatalog>();
            }
            catch (Exception e)
            {
                readError = e.Message;
                IoC.Get<IEventAggregator>().PublishOnUIThread(new ErrorMessage(Messages.ViewReader, e.Message));
            }
            return null;
        }

        public bool Serialize(IEnumerable<OPDSCatalog> opdsCatalogs)
        {
            try
            {
                // A file that could not be read is kept, so the catalogs it holds are not lost.
                if (readError != null)
                    throw new IOException(readError);
                // Serializing into memory first means an exception during serialization happens
                // before the file is touched, and the file is overwritten only with a complete
                // document.
                var catalogs = new OPDSCatalogs(opdsCatalogs.ToList());
                using (MemoryStream memstream = new MemoryStream())
                {
                    Serializer.Serialize(memstream, catalogs);
                    File.WriteAllBytes(IoC.Get<IOPDSSettings>().OPDSPath, memstream.ToArray());
                }
                return true;
            }
            catch (Exception e)
            {
                IoC.Get<IEventAggregator>().PublishOnUIThread(new ErrorMessage(Messages.ViewReader, e.Message));
            }
            return false;
        }

        public ICommand OpenCatalog { get; set; }

        /// <summary>
        /// The collection is created on first access, so Catalogs is never null.
        /// </summary>
        public ContinuousCollection<CatalogViewModel> Catalogs => catalogs ?? (catalogs = new ContinuousCollection<CatalogViewModel>());

        public Task HandleAsync(OPDSCatalogMessage message, CancellationToken cancellationToken)
        {
            // Message kinds other than edit and remove are ignored.
            switch (message.Messages)
            {
                case OPDSMessages.EditCatalog:
                    SelectedCatalog = message.Catalog;
                    // The argument to Edit is unused; it works on SelectedCatalog, which was just
                    // set.
                    Edit(null);
                    break;
                case OPDSMessages.RemoveCatalog:
                    SelectedCatalog =  message.Catalog;
                    Remove(message.Catalog);
                    break;
               
            }
            return Task.CompletedTask;
        }
    }
}
