using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace MeltaDex.Reader.Controls.FlipView
{
    /// <summary>
    /// Shows one item of its list at a time, the selected one, in a scroller; the pages are turned
    /// by the selection.
    /// </summary>
    public class FlipView : Selector
    {
        public FlipView()
        {
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(SelectedItem)) { RelativeSource = RelativeSource.TemplatedParent });
            presenter.SetBinding(ContentPresenter.ContentTemplateProperty, new Binding(nameof(ItemTemplate)) { RelativeSource = RelativeSource.TemplatedParent });
            presenter.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            var scroller = new FrameworkElementFactory(typeof(ScrollViewer));
            scroller.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scroller.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scroller.AppendChild(presenter);
            Template = new ControlTemplate(typeof(FlipView)) { VisualTree = scroller };
        }

        /// <summary>
        /// The 0-based index of the page shown.
        /// </summary>
        public int RightPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        public void NextPage()
        {
            if (SelectedIndex < Items.Count - 1) SelectedIndex++;
        }

        public void PreviousPage()
        {
            if (SelectedIndex > 0) SelectedIndex--;
        }
    }

    /// <summary>
    /// The way a page turns: to the left for the next page, to the right for the previous one.
    /// </summary>
    public enum ButtonDirection
    {
        Left,
        Right
    }

    /// <summary>
    /// A page-turn button; it sits on the side the page is turned from.
    /// </summary>
    public class FlipButton : Button
    {
        private ButtonDirection direction;

        public ButtonDirection Direction
        {
            get { return direction; }
            set
            {
                direction = value;
                Content = value == ButtonDirection.Left ? "›" : "‹";
                HorizontalAlignment = value == ButtonDirection.Left ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
        }

        public void SetIsVisible(bool isVisible)
        {
            Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
