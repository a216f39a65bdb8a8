/*
 * Code-behind for a book list control that MEF exports under IBookListView. Its handlers only
 * touch controls declared in the XAML. Clicks on the zoom icons nudge one of two zoom sliders, one
 * for the list layout and one for the wrap layout, down or up by one, or reset it to 1. Enter in
 * the search box is swallowed, and opening the template popup moves focus into its list and picks
 * the first entry; the other handlers have empty bodies.
 */
namespace SoltaRia.GALRILOR.Presentation.Views {
  using System.ComponentModel.Composition;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Input;
  using Applications.ViewModels;
  using Applications.Views;


  /// <summary>
  ///     Interaction logic for BookListView.xaml
  /// </summary>
  [Export(typeof(IBookListView))]
  public partial class BookListView : UserControl, IBookListView {
    public BookListView() {
      this.InitializeComponent();
    }

    private void search_KeyDown(object sender, KeyEventArgs e) {
      if (e.Key == Key.Enter) {
        // Marking Enter handled stops it from reaching later handlers on the route, such as those
        // on parent elements, unless they were registered to receive handled events.
        e.Handled = true;
      }
    }
    

    private void MinZoom_OnMouseUp(object sender, MouseButtonEventArgs e) {
      // The slider coerces Value into its Minimum..Maximum range, so a decrement at the minimum
      // leaves it unchanged; with Minimum 0, a value of 1 becomes 0.
      this.ListSliderZoom.Value--;
    }

    private void MaxZoom_OnMouseUp(object sender, MouseButtonEventArgs e) {
      this.ListSliderZoom.Value++;
    }

    private void ActualZoom_OnMouseUp(object sender, MouseButtonEventArgs e) {
      this.ListSliderZoom.Value=1;
    }

    private void MinZoom2_OnMouseUp(object sender, MouseButtonEventArgs e) {
      this.WrapSliderZoom.Value--;
    }

    private void MaxZoom2_OnMouseUp(object sender, MouseButtonEventArgs e) {
      this.WrapSliderZoom.Value++;
    }

    private void ActualZoom2_OnMouseUp(object sender, MouseButtonEventArgs e) {
      this.WrapSliderZoom.Value=1;
    }

    private void WrapSliderZoom_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
    }

    private void WrapSliderZoom_Loaded(object sender, RoutedEventArgs e) {
    }

    private void ListSliderZoom_Loaded(object sender, RoutedEventArgs e) {
    }

    private void ListSliderZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
    }

    /// <summary>
    /// Selects the first item in the popup listview.Called when the popup is opened.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Popup_Opened(object sender, System.EventArgs e) {
      this.TemplateListView.Focus();
      // Focus comes first so that keyboard navigation inside the popup starts in the list, and
      // then the selection is placed on its first entry.
      this.TemplateListView.SelectedIndex = 0;
    }

    private void TemplateListView_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
     
    }

    private void TemplateThumbView_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
     
    }

    private void ColumnsButton_OnClick(object sender, RoutedEventArgs e) {
    }

    private void RowsSlider_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
     
    }

    private void MenuItem_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
    
    }

    private void MenuItem_Click(object sender, RoutedEventArgs e) {
     
     
    }
  }
}
