/*
 * A modal search dialog that MEF exports as IWebSearchView, one instance per import. Once it has
 * loaded, it focuses the search box and listens to the plugin list's container generator,
 * refocusing the search box each time generation finishes. Opening it with text already present
 * first selects that text and the first plugin. Enter in the search box runs the view model's
 * ModifySearchCommand when that command allows it, and the result list's context menu is
 * suppressed while nothing is selected.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Applications.ViewModels;
    using Applications.Views;

    /// <summary>
    ///     Interaction logic for WebSearchWindow.xaml
    /// </summary>
    [Export(typeof(IWebSearchView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class WebSearchWindow : Window, IWebSearchView
    {
        private readonly System.Lazy<WebSearchViewModel> viewModel;

        [ImportingConstructor]
        public WebSearchWindow()
        {
            this.InitializeComponent();
            this.Loaded += this.WebSearchWindowLoaded;
        }

        private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e)
        {
            Debug.WriteLine("Status: {0}", this.lvPlugins.ItemContainerGenerator.Status);
            if (this.lvPlugins.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                this.txtSearch.Focus();
            }
        }

        private void DelayedBringIntoView()
        {
            // Each thread only queues its action on the UI dispatcher, because the controls must
            // be touched on their own thread; the two threads start independently, so this code
            // does not fix which queued action runs first.
            new System.Threading.Thread(() => this.txtSearch.Dispatcher.BeginInvoke(new Action(() => this.SelectFirstItem()))).Start();
            new System.Threading.Thread(() => this.txtSearch.Dispatcher.BeginInvoke(new Action(() => this.txtSearch.Focus()))).Start();
        }

        private void WebSearchWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.txtSearch.Focus();
            // Removing before adding keeps a single subscription if Loaded fires more than once;
            // removing a handler that was never added does nothing.
            this.lvPlugins.ItemContainerGenerator.StatusChanged -= this.ItemContainerGeneratorStatusChanged;
            this.lvPlugins.ItemContainerGenerator.StatusChanged += this.ItemContainerGeneratorStatusChanged;
        }

        public void FocusFirstControl()
        {
        }

        public void SelectFirstItem()
        {
            this.txtSearch.SelectAll();
            // With no plugins, the current selection is left as it is.
            if (this.lvPlugins.Items.Count > 0)
            {
                this.lvPlugins.SelectedIndex = 0;
            }
        }

        public void ShowDialog(object owner)
        {
            this.Owner = (Window) owner;
            if (this.txtSearch.Text != string.Empty)
            {
                this.SelectFirstItem();
            }
            this.ShowDialog();
        }

        private void lvSearchResults_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if ((this.lvSearchResults.SelectedItems == null) || (this.lvSearchResults.SelectedItems.Count == 0))
            {
                e.Handled = true;
            }
        }

        private void lvSearchResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void TxtSearchKeyDown(object sender, KeyEventArgs e)
        {
            var model = this.DataContext as WebSearchViewModel;
            // A DataContext of any other type yields null here, so Enter is ignored; CanExecute is
            // checked so the command only runs when it reports that it can.
            if ((e.Key == Key.Enter) && (model != null) && (model.ModifySearchCommand.CanExecute(null)))
            {
                model.ModifySearchCommand.Execute(null);
            }
        }

        private void lvPlugins_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
