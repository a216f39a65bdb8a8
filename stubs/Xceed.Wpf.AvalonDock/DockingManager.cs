// Stand-in for AvalonDock's DockingManager: shows the panes of its layout side by side, each as a
// tab control of its anchorables. No docking, floating or dragging.
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock
{
    [ContentProperty("Layout")]
    public class DockingManager : ContentControl
    {
        private LayoutRoot layout;

        public LayoutRoot Layout
        {
            get { return layout; }
            set
            {
                layout = value;
                foreach (var pane in layout.RootPanel.Children.OfType<LayoutGroup>())
                {
                    pane.Children.CollectionChanged += PaneChanged;
                }
                Arrange();
            }
        }

        private void PaneChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Arrange();
        }

        private void Arrange()
        {
            var grid = new Grid();
            foreach (var pane in layout.RootPanel.Children.OfType<LayoutAnchorablePane>().Where(p => p.Children.Count > 0))
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = pane.DockWidth > 0 ? new GridLength(pane.DockWidth) : new GridLength(1, GridUnitType.Star) });
                var tabs = new TabControl();
                foreach (var anchorable in pane.Children.OfType<LayoutAnchorable>())
                {
                    var tab = new TabItem();
                    tab.SetBinding(HeaderedContentControl.HeaderProperty, new Binding(nameof(LayoutAnchorable.Title)) { Source = anchorable });
                    tab.SetBinding(ContentProperty, new Binding(nameof(LayoutAnchorable.Content)) { Source = anchorable });
                    tabs.Items.Add(tab);
                }
                Grid.SetColumn(tabs, grid.ColumnDefinitions.Count - 1);
                grid.Children.Add(tabs);
            }
            Content = grid;
        }
    }
}
