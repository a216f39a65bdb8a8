/*
 * A modal dialog that MEF exports as IWebUpdateView, one instance per import. ShowDialog(owner)
 * sets the owner window and blocks until it closes. FocusFirstControl picks the first entry of the
 * plugin combo box, and the remaining handlers are empty.
 */
namespace SoltaRia.GALRILOR.Presentation.Views {
  using System;
  using System.ComponentModel.Composition;
  using System.Windows;
  using System.Windows.Controls;
  using Applications.Models;
  using Applications.ViewModels;
  using Applications.Views;
  using Domain;

  /// <summary>
  /// Interaction logic for WebUpdateWindow.xaml
  /// </summary>
  [Export(typeof(IWebUpdateView))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public partial class WebUpdateWindow : System.Windows.Window, IWebUpdateView {
    private readonly System.Lazy<WebUpdateViewModel> viewModel;

    /// <summary>
    /// Default constructor
    /// </summary>
    [ImportingConstructor]
    public WebUpdateWindow() {
      this.InitializeComponent();
    }

    private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e) {
    }

    public void FocusFirstControl() {
      // An empty combo box keeps its current selection, so no index is set out of range.
      if (this.cmbPlugins.Items.Count > 0) {
        this.cmbPlugins.SelectedIndex = 0;
      }
    }

    public void ShowDialog(object owner) {
      this.Owner = (Window)owner;
      this.ShowDialog();
    }

    private void lvFindedItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }

  private void LvFindedItems_OnLoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e) {
    }
  }
}
