namespace SoltaRia.GALRILOR.Presentation.Views {
  using System.ComponentModel.Composition;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;
  using Applications.ViewModels;
  using Applications.Views;

  /// <summary>
  ///     Interaction logic for YearsPaneView.xaml
  /// </summary>
  [Export(typeof (IYearsPaneView))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public partial class YearsPaneView : UserControl, IYearsPaneView {
    public YearsPaneView() {
      this.InitializeComponent();
    }

    /// <summary>
    /// Refreshes the years header and the list of years.
    /// </summary>
    public void Refresh() {
      GridView gridView = this.listview.View as GridView;
      // Throws if nodeYears has no binding on Text, since be is not checked for null.
      BindingExpressionBase be = this.nodeYears.GetBindingExpression(TextBlock.TextProperty);
      be.UpdateTarget();

      // A listview without a GridView only gets the header refreshed.
      if (gridView != null) {
        // first make the GridView inactive so its columns calculate their size correctly when
        // they are added again
        this.listview.View = null;
        // refill 
        this.listview.View = gridView;
      }
    }

    public void ClearSelection() {
    }

    private void listview_PreviewKeyDown(object sender, KeyEventArgs e) {
    }
  }
}
