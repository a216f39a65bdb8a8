/*
 * Shows a table-of-contents tree. It detaches the tree's items when unloaded, and it marks
 * bring-into-view requests as handled so items do not auto-scroll the tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace MeltaDex.Reader.Views
{
  /// <summary>
  /// Interaction logic for SimpleTOCView.xaml
  /// </summary>
  public partial class SimpleTOCView : UserControl
  {
    public SimpleTOCView()
    {
      this.InitializeComponent();
    }

    private void TreeView_OnUnloaded(object sender, RoutedEventArgs e)
    {
      TreeView.ItemsSource = null;
    }

    private void EventSetter_OnHandler(object sender, RequestBringIntoViewEventArgs e)
    {
      e.Handled = true;
    }
  }
}
