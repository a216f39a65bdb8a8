// Stand-in for AvalonDock's layout model (Xceed.Wpf.AvalonDock.Layout): a root panel of panes
// holding anchorables, found by ContentId, that can be hidden and shown again. Plain classes,
// so code that finds and fills anchorables needs no WPF.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Markup;

namespace Xceed.Wpf.AvalonDock.Layout
{
    public abstract class LayoutElement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        internal LayoutRoot root;

        public LayoutGroup Parent { get; internal set; }

        /// <summary>
        /// The root of the layout this element is in.
        /// </summary>
        public LayoutRoot Root => root ?? Parent?.Root;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [ContentProperty("Children")]
    public abstract class LayoutGroup : LayoutElement
    {
        protected LayoutGroup()
        {
            Children.CollectionChanged += (sender, e) =>
            {
                foreach (LayoutElement child in e.NewItems ?? new LayoutElement[0])
                {
                    child.Parent = this;
                }
            };
        }

        public ObservableCollection<LayoutElement> Children { get; } = new ObservableCollection<LayoutElement>();
    }

    public class LayoutPanel : LayoutGroup
    {
    }

    public class LayoutAnchorablePane : LayoutGroup
    {
        public double DockWidth { get; set; }

        public double DockHeight { get; set; }
    }

    /// <summary>
    /// Panes side by side (Horizontal) or one above the other (Vertical); the one layout class
    /// that names a WPF type.
    /// </summary>
    public class LayoutAnchorablePaneGroup : LayoutGroup
    {
        public System.Windows.Controls.Orientation Orientation { get; set; }

        public double DockWidth { get; set; }
    }

    [ContentProperty("RootPanel")]
    public class LayoutRoot : LayoutElement
    {
        private LayoutPanel rootPanel;

        public LayoutPanel RootPanel
        {
            get { return rootPanel; }
            set { rootPanel = value; rootPanel.root = this; }
        }

        public ObservableCollection<LayoutAnchorable> Hidden { get; } = new ObservableCollection<LayoutAnchorable>();

        /// <summary>
        /// Every anchorable in the panes and among the hidden ones.
        /// </summary>
        public IEnumerable<LayoutAnchorable> Descendents()
        {
            return Descendents(RootPanel).Concat(Hidden);
        }

        private static IEnumerable<LayoutAnchorable> Descendents(LayoutGroup group)
        {
            if (group == null)
            {
                return Enumerable.Empty<LayoutAnchorable>();
            }
            return group.Children.OfType<LayoutAnchorable>().Concat(group.Children.OfType<LayoutGroup>().SelectMany(Descendents));
        }
    }

    [ContentProperty("Content")]
    public class LayoutAnchorable : LayoutElement
    {
        private object content;
        private string title;
        private LayoutGroup previousContainer;

        public string ContentId { get; set; }

        public string Title
        {
            get { return title; }
            set { title = value; RaisePropertyChanged(nameof(Title)); }
        }

        public object Content
        {
            get { return content; }
            set { content = value; RaisePropertyChanged(nameof(Content)); }
        }

        public bool IsHidden => Parent == null && root != null;

        /// <summary>
        /// Takes the anchorable out of its pane into the root's hidden list.
        /// </summary>
        public void Hide()
        {
            if (Parent == null)
            {
                return;
            }
            root = Root;
            previousContainer = Parent;
            Parent.Children.Remove(this);
            Parent = null;
            root.Hidden.Add(this);
            RaisePropertyChanged(nameof(IsHidden));
        }

        /// <summary>
        /// Puts a hidden anchorable back into the pane it was hidden from.
        /// </summary>
        public void Show()
        {
            if (!IsHidden)
            {
                return;
            }
            root.Hidden.Remove(this);
            (previousContainer ?? root.RootPanel).Children.Add(this);
            root = null;
            RaisePropertyChanged(nameof(IsHidden));
        }
    }
}
