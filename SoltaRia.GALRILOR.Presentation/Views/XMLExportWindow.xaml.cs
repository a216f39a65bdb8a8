/*
 * A modal export dialog that MEF exports as IXMLExportView, one instance per import;
 * ShowDialog(owner) parents it to the given window and blocks until the dialog closes.
 */
namespace SoltaRia.GALRILOR.Presentation.Views {
  using System.ComponentModel.Composition;
  using System.Windows;
  using System.Windows.Controls;
  using Applications.Views;

  /// <summary>
  /// Interaction logic for XMLExportWindow.xaml
  /// </summary>
  [Export(typeof(IXMLExportView))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public partial class XMLExportWindow : Window, IXMLExportView {
    private readonly System.Lazy<Applications.ViewModels.XMLExportViewModel> viewModel;

    /// <summary>
    /// Default constructor
    /// </summary>
    [ImportingConstructor]
    public XMLExportWindow() {
      this.InitializeComponent();
      // DataContext is read and cast only on first Value access; if it is null at that point, the
      // lazy value is null.
      this.viewModel = new System.Lazy<Applications.ViewModels.XMLExportViewModel>(() => (Applications.ViewModels.XMLExportViewModel)this.DataContext);
    }

    public void FocusFirstControl() {
     
    }

    public void ShowDialog(object owner) {
      this.Owner = (Window)owner;
      this.ShowDialog();
    }
  }
}
