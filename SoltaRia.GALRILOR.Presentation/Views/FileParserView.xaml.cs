/*
 * A dialog window that lists parsed book items in a data grid and shows itself modally over an
 * owner window. Rows are colored by each item's CheckBook status, green for "Encontrado" and red
 * otherwise. The grid's context menu is cancelled when no row is selected. MEF exports it as
 * IFileParserView and gives each import a new instance; most other handlers here have empty bodies
 * and do nothing.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.Contracts;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;
    using Applications;
    using Applications.Services;
    using Applications.ViewModels;
    using Applications.Views;
    using Controls;
    using Resources;

    /// <summary>
    /// Interaction logic for FileParserView.xaml.
    /// </summary>
    [Export(typeof (IFileParserView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FileParserView : Window, IFileParserView
    {
        #region Fields

        private readonly Lazy<FileParserViewModel> viewModel;

        #endregion Fields

        #region Constructors

        public FileParserView()
        {
            this.InitializeComponent();

            // The subscription is made once per instance, after InitializeComponent; the handler
            // body is empty, so loading triggers no work.
            this.Loaded += this.FileParserWindowLoaded;
        }

        private void FileParserWindowLoaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        ///     Triggers whenever generator status changes so we can take action when items are completly loaded
        ///     Eventos que se disparan cuando el estado de la tabla se presenta cargada/cargando
        /// </summary>
        private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e)
        {

        }

        public void BeginInitManual()
        {
        }

        public void EndInitManual()
        {
        }

        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
            // The owner arrives as object and is cast to Window, so passing any other type throws
            // InvalidCastException, while null leaves the dialog unowned.
            this.Owner = (Window) owner;
            // Owner is set before showing so the modal window stays above its parent; this call
            // blocks until the dialog closes.
            this.ShowDialog();
        }

        #endregion Constructors

        #region Methodsv

        private void lvFindedItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void lvFindedItems_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var itemView = this.lvFindedItems.SelectedItem as IDataGridBookItemView;
            // The menu depends on the selection count, not only on SelectedItem: when rows are
            // selected but the first is not an IDataGridBookItemView, neither branch runs and the
            // menu still opens.
            var anyItemsView = this.lvFindedItems.SelectedItems.Count > 0;
                
            if (itemView != null && anyItemsView)
            {
                
            }
            else if (!anyItemsView)
            {
                // Marking the event handled cancels the context menu, so right-clicking an empty
                // selection shows nothing.
                e.Handled = true;
            }
        }

        private void LvFindedItems_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows whose item is not an IDataGridBookItemView keep their default foreground.
            var item = e.Row.Item as IDataGridBookItemView;

            if (item != null)
                if (item.CheckBook == "Encontrado")
                {
                    // The match is an exact, case-sensitive comparison, so any other text or null
                    // turns the row red; both branches assign a brush, so a recycled row never
                    // keeps the color of its previous item.
                    e.Row.Foreground = System.Windows.Media.Brushes.Green;
                }
                else
                    e.Row.Foreground = System.Windows.Media.Brushes.Red;
        }

        #endregion Methodsv

    }
}
