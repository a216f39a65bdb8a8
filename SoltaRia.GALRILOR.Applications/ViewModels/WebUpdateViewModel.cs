/*
 * Drives the web-update dialog. Items, Plugins, Fields and CoverFolders are filled in from
 * outside, and the user picks a plugin and runs SearchAsync, which fills each item's WebBook. The
 * EditOptions and Update callbacks hand the options and update steps back to whoever set them.
 * Search needs a selected plugin, and Options needs at least one item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows.Input;
using AmazonHelper;
using SoltaRia.GALRILOR.Applications.Models;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Updates the selected books from the web: each is looked up with the chosen plugin by its
    /// ISBN, or by its title when it has none, and the checked ones take the found book's fields
    /// that the transfer options choose.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class WebUpdateViewModel : ModalDialogViewModel<IWebUpdateView>
    {
        private IPluginBase selectedPlugin;

        [ImportingConstructor]
        public WebUpdateViewModel(IWebUpdateView view) : base(view)
        {
            // Enabled only while a plugin is selected. The SelectedPlugin setter raises
            // CanExecuteChanged again, so the button follows the choice.
            SearchCommand = new DelegateCommand(async () => await SearchAsync(), () => SelectedPlugin != null);
            OptionsCommand = new DelegateCommand(() => EditOptions?.Invoke(this), () => Items.Any());
            // OptionsCommand is typed ICommand, so it is cast back to DelegateCommand to raise
            // CanExecuteChanged whenever items are added or removed.
            Items.CollectionChanged += (sender, e) => ((DelegateCommand)OptionsCommand).RaiseCanExecuteChanged();
            UpdateCommand = new DelegateCommand(() => Update?.Invoke(this));
        }

        public IList<IPluginBase> Plugins { get; set; } = new List<IPluginBase>();

        public IPluginBase SelectedPlugin
        {
            get { return selectedPlugin; }
            set { if (SetProperty(ref selectedPlugin, value)) SearchCommand.RaiseCanExecuteChanged(); }
        }

        public ObservableCollection<WebUpdateItem> Items { get; } = new ObservableCollection<WebUpdateItem>();

        public FieldChoice Fields { get; set; } = new FieldChoice();

        public string[] CoverFolders { get; set; } = new string[0];

        public DelegateCommand SearchCommand { get; }

        public ICommand OptionsCommand { get; }

        public ICommand UpdateCommand { get; }

        public Action<WebUpdateViewModel> EditOptions { get; set; }

        public Action<WebUpdateViewModel> Update { get; set; }

        public override void ShowDialog(object owner)
        {
            ViewCore.FocusFirstControl();
            base.ShowDialog(owner);
        }

        public void Close()
        {
            ViewCore.Close();
        }

        public async Task SearchAsync()
        {
            var plugin = SelectedPlugin;
            // Works on a copy, so Items changing during the awaits cannot break the loop. Items
            // are searched one at a time, all with the plugin captured above.
            foreach (var item in Items.ToList())
            {
                // Tries ISBN13 first, then ISBN10, then the title. For example, a book with an
                // empty ISBN13 and ISBN10 "0306406152" is searched by that ISBN10.
                var query = !string.IsNullOrEmpty(item.Book.ISBN13) ? item.Book.ISBN13 : !string.IsNullOrEmpty(item.Book.ISBN10) ? item.Book.ISBN10 : item.Book.Title;
                // The search runs on a worker thread, and Searching fills Results before they are
                // read. WebBook is null when the plugin found nothing.
                item.WebBook = await Task.Run(() =>
                {
                    plugin.Searching(query);
                    return plugin.Results.FirstOrDefault();
                });
            }
        }
    }
}
