/*
 * Code-behind whose close button asks the ZoomPanelViewModel in DataContext to close; when
 * DataContext holds anything else, the click does nothing.
 */
using MeltaDex.Reader.ViewModels;
using System.Windows;

namespace MeltaDex.Reader.Views
{
    /// <summary>
    /// Interaction logic for ZoomPanelView.xaml
    /// </summary>
    public partial class ZoomPanelView
    {
        public ZoomPanelView()
        {
            InitializeComponent();
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            ZoomPanelViewModel zoomPanelVM = DataContext as ZoomPanelViewModel;
            zoomPanelVM?.Close();
        }
    }
}
