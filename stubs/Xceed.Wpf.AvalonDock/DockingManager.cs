// Stand-in for AvalonDock's DockingManager: shows the panes of its layout side by side (a pane
// group's panes side by side or one above the other), each as a tab control of its anchorables.
// No docking, floating or dragging.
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
                Watch(layout.RootPanel);
                Arrange();
            }
        }

        private void Watch(LayoutGroup group)
        {
            foreach (var pane in group.Children.OfType<LayoutGroup>())
            {
                pane.Children.CollectionChanged += PaneChanged;
                Watch(pane);
            }
        }

        private void PaneChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Arrange();
        }

        private void Arrange()
        {
            Content = Arrange(layout.RootPanel, Orientation.Horizontal);
        }

        /// <summary>
        /// A grid of the group's panes that hold anchorables, and of its pane groups, in columns
        /// or in rows.
        /// </summary>
        private Grid Arrange(LayoutGroup group, Orientation orientation)
        {
            var grid = new Grid();
            foreach (var child in group.Children)
            {
                FrameworkElement element;
                double size;
                if (child is LayoutAnchorablePaneGroup inner)
                {
                    element = Arrange(inner, inner.Orientation);
                    size = inner.DockWidth;
                }
                else if (child is LayoutAnchorablePane pane && pane.Children.Count > 0)
                {
                    element = Tabs(pane);
                    size = orientation == Orientation.Vertical ? pane.DockHeight : pane.DockWidth;
                }
                else
                {
                    continue;
                }
                var length = size > 0 ? new GridLength(size) : new GridLength(1, GridUnitType.Star);
                if (orientation == Orientation.Vertical)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = length });
                    Grid.SetRow(element, grid.RowDefinitions.Count - 1);
                }
                else
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = length });
                    Grid.SetColumn(element, grid.ColumnDefinitions.Count - 1);
                }
                grid.Children.Add(element);
            }
            return grid;
        }

        private static TabControl Tabs(LayoutAnchorablePane pane)
        {
            var tabs = new TabControl();
            foreach (var anchorable in pane.Children.OfType<LayoutAnchorable>())
            {
                var tab = new TabItem();
                tab.SetBinding(HeaderedContentControl.HeaderProperty, new Binding(nameof(LayoutAnchorable.Title)) { Source = anchorable });
                tab.SetBinding(ContentProperty, new Binding(nameof(LayoutAnchorable.Content)) { Source = anchorable });
                tabs.Items.Add(tab);
            }
            return tabs;
        }
    }
}
