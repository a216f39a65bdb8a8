/*
 * View models of the OPDS client window and its parts. The client window holds two child views,
 * the catalog list and whichever feed or book is open. The catalog list, feed and book view models
 * do no work themselves: each command calls an Action the owner assigns (Open, Edit, Remove,
 * Search, Download) and does nothing while that Action is null. The catalog editor reports through
 * ShowDialog whether OK closed it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using MeltaDex.OPDS.Models;
using MeltaDex.OPDS.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The OPDS client window: the catalogs' view and the view of the feed or book opened.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class OPDSClientViewModel : ModalDialogViewModel<IOPDSClientView>
    {
        private object feedView;

        [ImportingConstructor]
        public OPDSClientViewModel(IOPDSClientView view) : base(view)
        {
        }

        /// <summary>
        /// Raises no change notification, unlike FeedView, so a bound view does not see a later
        /// assignment.
        /// </summary>
        public object CatalogsView { get; set; }

        public object FeedView
        {
            get { return feedView; }
            set { SetProperty(ref feedView, value); }
        }

        /// <summary>
        /// Whether a downloaded book's cover is saved with it.
        /// </summary>
        public bool SaveCover { get; set; }

    }

    /// <summary>
    /// The user's catalogs; Open browses the chosen one.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class CatalogsViewModel : ViewModel<ICatalogsView>
    {
        [ImportingConstructor]
        public CatalogsViewModel(ICatalogsView view) : base(view)
        {
            // Open, Edit and Remove need a selected catalog; Add calls the same Edit action with
            // null instead of a catalog.
            OpenCommand = new DelegateCommand(() => Open?.Invoke(SelectedCatalog), () => SelectedCatalog != null);
            AddCommand = new DelegateCommand(() => Edit?.Invoke(null));
            EditCommand = new DelegateCommand(() => Edit?.Invoke(SelectedCatalog), () => SelectedCatalog != null);
            RemoveCommand = new DelegateCommand(() => Remove?.Invoke(SelectedCatalog), () => SelectedCatalog != null);
        }

        public ObservableCollection<OPDSCatalog> Catalogs { get; } = new ObservableCollection<OPDSCatalog>();

        private OPDSCatalog selectedCatalog;

        public OPDSCatalog SelectedCatalog
        {
            get { return selectedCatalog; }
            set
            {
                // The three commands are re-queried only when the selection really changes, which
                // is the only time their enabled state can change.
                if (SetProperty(ref selectedCatalog, value))
                {
                    ((DelegateCommand)OpenCommand).RaiseCanExecuteChanged();
                    ((DelegateCommand)EditCommand).RaiseCanExecuteChanged();
                    ((DelegateCommand)RemoveCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public ICommand OpenCommand { get; }

        public ICommand AddCommand { get; }

        public ICommand EditCommand { get; }

        public ICommand RemoveCommand { get; }

        public Action<OPDSCatalog> Open { get; set; }

        public Action<OPDSCatalog> Edit { get; set; }

        public Action<OPDSCatalog> Remove { get; set; }
    }

    /// <summary>
    /// One catalog's title and address, edited.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class CatalogViewModel : ModalDialogViewModel<ICatalogView>
    {
        [ImportingConstructor]
        public CatalogViewModel(ICatalogView view) : base(view)
        {
            // Accepted is set only here, before closing, so a dialog closed any other way reports
            // false.
            OkCommand = new DelegateCommand(() => { Accepted = true; ViewCore.Close(); });
        }

        public OPDSCatalog Catalog { get; set; }

        public ICommand OkCommand { get; }

        public bool Accepted { get; private set; }

        /// <summary>
        /// Hides the base ShowDialog to return, once the dialog has closed, whether OK was chosen.
        /// </summary>
        public new bool ShowDialog(object owner)
        {
            base.ShowDialog(owner);
            return Accepted;
        }
    }

    /// <summary>
    /// A feed's entries: opening one browses the feed it links to, or shows the book; Search asks
    /// the feed's search with the text.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class NavigationFeedViewModel : ViewModel<INavigationFeedView>
    {
        /// <summary>
        /// Fully qualified because the OPDS library has a view model with the same name as this
        /// class.
        /// </summary>
        private MeltaDex.OPDS.ViewModels.NavigationFeedViewModel page;

        [ImportingConstructor]
        public NavigationFeedViewModel(INavigationFeedView view) : base(view)
        {
            // The parameter comes from the view; anything that is not an INavigationItemViewModel,
            // null included, disables the command.
            OpenCommand = new DelegateCommand(item => Open?.Invoke((INavigationItemViewModel)item), item => item is INavigationItemViewModel);
            // Search needs a page that supports search and non-blank text; GetSearchUri builds the
            // address from the text and the owner's Search action receives it.
            SearchCommand = new DelegateCommand(() => Search?.Invoke(Page.GetSearchUri(SearchText)), () => Page != null && Page.CanSearch && !string.IsNullOrWhiteSpace(SearchText));
        }

        /// <summary>
        /// The feed, as the OPDS client reads it.
        /// </summary>
        public MeltaDex.OPDS.ViewModels.NavigationFeedViewModel Page
        {
            get { return page; }
            set { SetProperty(ref page, value); }
        }

        private string searchText;

        public string SearchText
        {
            get { return searchText; }
            // Re-queries Search's enabled state each time the text changes.
            set { if (SetProperty(ref searchText, value)) ((DelegateCommand)SearchCommand).RaiseCanExecuteChanged(); }
        }

        public ICommand OpenCommand { get; }

        public ICommand SearchCommand { get; }

        public Action<INavigationItemViewModel> Open { get; set; }

        public Action<string> Search { get; set; }
    }

    /// <summary>
    /// A book of a feed with its download links; a downloaded book goes into the library.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class AcquisitionViewModel : ViewModel<IAcquisitionView>
    {
        private AcquisitionItemViewModel item;

        [ImportingConstructor]
        public AcquisitionViewModel(IAcquisitionView view) : base(view)
        {
            // Download passes the current Item together with the chosen link; the parameter must
            // be an AcquisitionLinkViewModel for the command to be enabled.
            DownloadCommand = new DelegateCommand(link => Download?.Invoke(Item, (AcquisitionLinkViewModel)link), link => link is AcquisitionLinkViewModel);
        }

        public AcquisitionItemViewModel Item
        {
            get { return item; }
            set { SetProperty(ref item, value); }
        }

        public ICommand DownloadCommand { get; }

        public Action<AcquisitionItemViewModel, AcquisitionLinkViewModel> Download { get; set; }
    }
}
