/*
 * A modal search dialog that runs a text search through a chosen plugin and lets a result be
 * taken. Each command's enabled state depends on view-model state: searching needs a plugin,
 * non-blank text and no running search, and taking needs a selected result. Each setter of that
 * state asks its command to re-check. A search runs on a worker thread, and the results are then
 * copied into the observable collection, with the first one selected. What taking a result does is
 * left to the Take delegate the controller assigns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Windows.Input;
using AmazonHelper;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The web search: the search text is searched with the chosen plugin, and a chosen result is
    /// taken (into the book the search was opened for, or into a new book).
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class WebSearchViewModel : ModalDialogViewModel<IWebSearchView>
    {
        private string searchText;
        private IPluginBase selectedPlugin;
        private WebBook selectedResult;
        private bool isBusy;

        [ImportingConstructor]
        public WebSearchViewModel(IWebSearchView view) : base(view)
        {
            // The busy check stops a second search from starting while one is running.
            ModifySearchCommand = new DelegateCommand(async () => await SearchAsync(), () => !isBusy && SelectedPlugin != null && !string.IsNullOrWhiteSpace(SearchText));
            // While Take is unset, executing the command does nothing.
            TakeCommand = new DelegateCommand(() => Take?.Invoke(SelectedResult), () => SelectedResult != null);
        }

        public IList<IPluginBase> Plugins { get; set; } = new List<IPluginBase>();

        public IPluginBase SelectedPlugin
        {
            get { return selectedPlugin; }
            set { if (SetProperty(ref selectedPlugin, value)) ModifySearchCommand.RaiseCanExecuteChanged(); }
        }

        public string SearchText
        {
            get { return searchText; }
            set { if (SetProperty(ref searchText, value)) ModifySearchCommand.RaiseCanExecuteChanged(); }
        }

        public ObservableCollection<WebBook> Results { get; } = new ObservableCollection<WebBook>();

        public WebBook SelectedResult
        {
            get { return selectedResult; }
            set { if (SetProperty(ref selectedResult, value)) TakeCommand.RaiseCanExecuteChanged(); }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            private set { if (SetProperty(ref isBusy, value)) ModifySearchCommand.RaiseCanExecuteChanged(); }
        }

        public DelegateCommand ModifySearchCommand { get; }

        public DelegateCommand TakeCommand { get; }

        /// <summary>
        /// What taking a result does; the controller sets it.
        /// </summary>
        public Action<WebBook> Take { get; set; }

        public override void ShowDialog(object owner)
        {
            // A plugin chosen earlier is kept; with no plugins it stays null, so searching stays
            // disabled.
            SelectedPlugin = SelectedPlugin ?? (Plugins.Count > 0 ? Plugins[0] : null);
            base.ShowDialog(owner);
        }

        public void Close()
        {
            ViewCore.Close();
        }

        /// <summary>
        /// Searches the text with the chosen plugin away from the caller's thread and shows the
        /// plugin's results in its order.
        /// </summary>
        public async Task SearchAsync()
        {
            // Plugin and text are read before the worker starts, so edits made during the search
            // do not change it.
            var plugin = SelectedPlugin;
            var text = SearchText;
            IsBusy = true;
            try
            {
                var results = await Task.Run(() =>
                {
                    plugin.Searching(text);
                    // The plugin's results are copied on the worker thread.
                    return new List<WebBook>(plugin.Results);
                });
                // This runs after the await, which resumes on the caller's context where there is
                // one.
                Results.Clear();
                foreach (var book in results)
                {
                    Results.Add(book);
                }
                // For example, three results select the first; none selects null, which disables
                // Take.
                SelectedResult = Results.Count > 0 ? Results[0] : null;
            }
            finally
            {
                // Runs even when the plugin throws, so searching is enabled again.
                IsBusy = false;
            }
        }
    }
}
