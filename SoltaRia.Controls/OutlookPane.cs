/*
 * Makes a single-selection list box act as a navigation pane that hides every button except the
 * selected one when IsExpanded is false. ShowItems runs whenever IsExpanded or the selection
 * changes, and it sets the Visibility of each OutlookPaneItem. Each OutlookPaneItem copies its
 * Caption into Content and its CaptionHeaderTemplate into ContentTemplate, so the caption is shown
 * through that template.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRia.Controls
{
    /// <summary>
    /// An outlook-style navigation pane: a column of buttons (OutlookPaneItem), one of them
    /// chosen. Collapsed, it shows the chosen button only.
    /// </summary>
    public class OutlookPane : ListBox
    {
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(OutlookPane),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((OutlookPane)d).ShowItems()));

        public OutlookPane()
        {
            SelectionMode = SelectionMode.Single;
            // Collapsed, the pane has to switch its one visible button whenever another item is
            // chosen.
            SelectionChanged += (sender, e) => ShowItems();
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private void ShowItems()
        {
            // Only entries of Items that are themselves OutlookPaneItem are touched. When the pane
            // is collapsed and nothing is selected, every button is hidden.
            foreach (var item in Items.OfType<OutlookPaneItem>())
            {
                item.Visibility = IsExpanded || item == SelectedItem ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// A button of the outlook pane: its caption shown through its caption template.
    /// </summary>
    public class OutlookPaneItem : ListBoxItem
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register(nameof(Caption), typeof(string), typeof(OutlookPaneItem),
                new PropertyMetadata(null, (d, e) => ((OutlookPaneItem)d).Content = e.NewValue));

        public static readonly DependencyProperty CaptionHeaderTemplateProperty =
            DependencyProperty.Register(nameof(CaptionHeaderTemplate), typeof(DataTemplate), typeof(OutlookPaneItem),
                new PropertyMetadata(null, (d, e) => ((OutlookPaneItem)d).ContentTemplate = (DataTemplate)e.NewValue));

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public DataTemplate CaptionHeaderTemplate
        {
            get { return (DataTemplate)GetValue(CaptionHeaderTemplateProperty); }
            set { SetValue(CaptionHeaderTemplateProperty, value); }
        }
    }
}
