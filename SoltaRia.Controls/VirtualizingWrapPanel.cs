/*
 * Lays out items of a fixed ItemWidth by ItemHeight in rows and makes containers only for the rows
 * in view, serving as its own IScrollInfo for vertical scrolling. MeasureOverride works out the
 * extent and the viewport, clamps the offset, makes containers for the visible index range and
 * removes all others. ArrangeOverride then places each child from its item index. Every scroll
 * step goes through SetVerticalOffset, which calls InvalidateMeasure so the visible range is made
 * again. offset.X is never set, so items never move sideways.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace SoltaRia.Controls
{
    /// <summary>
    /// A wrap panel that makes containers only for the rows in view: items of ItemWidth by
    /// ItemHeight, left to right, in rows from top to bottom, scrolled by its ScrollViewer.
    /// </summary>
    public class VirtualizingWrapPanel : VirtualizingPanel, IScrollInfo
    {
        /// <summary>
        /// Sizes reported to the ScrollOwner: extent is the full content, viewport is the visible
        /// part. Both are set in MeasureOverride.
        /// </summary>
        private Size extent;
        private Size viewport;
        private Point offset;

        public double ItemWidth { get; set; } = 200;

        public double ItemHeight { get; set; } = 200;

        /// <summary>
        /// Widens the items so that each row fills the width.
        /// </summary>
        public bool IsFloatWidth { get; set; }

        /// <summary>
        /// The space above the first row.
        /// </summary>
        public double Verticaloffset { get; set; }

        /// <summary>
        /// The generator of the panel's containers, whose StatusChanged the owner may follow.
        /// </summary>
        public new ItemContainerGenerator ItemContainerGenerator => (ItemContainerGenerator)base.ItemContainerGenerator;

        public bool CanHorizontallyScroll { get; set; }

        public bool CanVerticallyScroll { get; set; }

        public double ExtentWidth => extent.Width;

        public double ExtentHeight => extent.Height;

        public double ViewportWidth => viewport.Width;

        public double ViewportHeight => viewport.Height;

        public double HorizontalOffset => offset.X;

        public double VerticalOffset => offset.Y;

        public ScrollViewer ScrollOwner { get; set; }

        /// <summary>
        /// Is 0 while the panel has no items owner.
        /// </summary>
        private int ItemCount => ItemsControl.GetItemsOwner(this)?.Items.Count ?? 0;

        /// <summary>
        /// Tells the scroll viewer once the containers of the items are made.
        /// </summary>
        public void Generator_StatusChanged(object sender, EventArgs e)
        {
            if (ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
            {
                ScrollOwner?.InvalidateScrollInfo();
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // The children are read before the generator, which is only ready after that.
            UIElementCollection children = InternalChildren;
            // With unlimited width, as in a horizontal scroller, one item width is used, which
            // gives one column.
            double width = double.IsInfinity(availableSize.Width) ? ItemWidth : availableSize.Width;
            int count = ItemCount;
            int perRow = PerRow(width);
            // Rounds up. Width 650 with ItemWidth 200 gives 3 per row, and 10 items give 4 rows,
            // so the extent height is Verticaloffset plus 800.
            int rows = (count + perRow - 1) / perRow;
            // With unlimited height the viewport takes the full content height, so everything is
            // made and nothing scrolls.
            viewport = new Size(width, double.IsInfinity(availableSize.Height) ? Verticaloffset + rows * ItemHeight : availableSize.Height);
            extent = new Size(width, Verticaloffset + rows * ItemHeight);
            // Max is applied last, so content shorter than the viewport gives offset 0 rather than
            // a negative offset.
            offset.Y = Math.Max(0, Math.Min(offset.Y, extent.Height - viewport.Height));
            ScrollOwner?.InvalidateScrollInfo();

            // Continuing the example with Verticaloffset 50, ItemHeight 200, offset 450 and
            // viewport 300: first is (int)(400 / 200) * 3 = 6. last is min(10, ceil(700 / 200) * 3
            // = 12) - 1 = 9. An offset inside the top space gives a negative quotient, which Max
            // turns into row 0.
            int first = Math.Max(0, (int)((offset.Y - Verticaloffset) / ItemHeight)) * perRow;
            int last = Math.Min(count, (int)Math.Ceiling((offset.Y - Verticaloffset + viewport.Height) / ItemHeight) * perRow) - 1;
            IItemContainerGenerator generator = base.ItemContainerGenerator;
            if (first <= last)
            {
                GeneratorPosition start = generator.GeneratorPositionFromIndex(first);
                // An Offset of 0 points at an existing container. Otherwise the next new container
                // goes after the one at Index.
                int childIndex = start.Offset == 0 ? start.Index : start.Index + 1;
                // Starting at a realized item is allowed, so existing containers come back with
                // isNew false and are only measured again.
                using (generator.StartAt(start, GeneratorDirection.Forward, true))
                {
                    for (int i = first; i <= last; i++, childIndex++)
                    {
                        bool isNew;
                        var child = (UIElement)generator.GenerateNext(out isNew);
                        if (isNew)
                        {
                            if (childIndex >= children.Count)
                            {
                                AddInternalChild(child);
                            }
                            else
                            {
                                InsertInternalChild(childIndex, child);
                            }
                            generator.PrepareItemContainer(child);
                        }
                        child.Measure(new Size(ItemSlotWidth(width, perRow), ItemHeight));
                    }
                }
            }
            // Walks backwards so that removing a child does not shift the positions still to be
            // checked. With no items, last is -1, so every child is removed.
            for (int i = children.Count - 1; i >= 0; i--)
            {
                var position = new GeneratorPosition(i, 0);
                int index = generator.IndexFromGeneratorPosition(position);
                if (index < first || index > last)
                {
                    // Both the generator entry and the visual child are removed, which keeps
                    // generator positions and child indexes in step for ArrangeOverride.
                    generator.Remove(position, 1);
                    RemoveInternalChildRange(i, 1);
                }
            }
            return viewport;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int perRow = PerRow(finalSize.Width);
            double itemWidth = ItemSlotWidth(finalSize.Width, perRow);
            IItemContainerGenerator generator = base.ItemContainerGenerator;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                int index = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                // Index 7 with 3 per row lands in column 1, row 2: x is one item width, and y is
                // Verticaloffset plus 400, less the scroll offset.
                InternalChildren[i].Arrange(new Rect(index % perRow * itemWidth - offset.X,
                    Verticaloffset + index / perRow * ItemHeight - offset.Y, itemWidth, ItemHeight));
            }
            return finalSize;
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    // Drops the containers of the changed items at their generator position. Adds
                    // and resets leave the children as they are.
                    RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    break;
            }
        }

        /// <summary>
        /// Scrolls to the row of the item, so that its container is made (ScrollIntoView).
        /// </summary>
        protected override void BringIndexIntoView(int index)
        {
            // Index 7 with 3 per row, ItemHeight 200 and Verticaloffset 50 gives row top 450. The
            // view scrolls only when that row is not fully shown, and then puts the row at the
            // top.
            double top = Verticaloffset + index / PerRow(viewport.Width) * ItemHeight;
            if (top < offset.Y || top + ItemHeight > offset.Y + viewport.Height)
            {
                SetVerticalOffset(top);
            }
        }

        private int PerRow(double width)
        {
            // At least 1, so the divisions in MeasureOverride and ArrangeOverride are safe when
            // the width is less than ItemWidth or is zero.
            return Math.Max(1, (int)(width / ItemWidth));
        }

        private double ItemSlotWidth(double width, int perRow)
        {
            // With IsFloatWidth, width 650 and 3 per row gives slots about 216.7 wide. Otherwise
            // items keep ItemWidth and leave the rest of the row empty.
            return IsFloatWidth ? width / perRow : ItemWidth;
        }

        public void SetHorizontalOffset(double value)
        {
        }

        public void SetVerticalOffset(double value)
        {
            // Keeps the offset between 0 and the last position where the viewport still lies
            // inside the extent. The new measure then makes the containers for the rows now in
            // view.
            offset.Y = Math.Max(0, Math.Min(value, extent.Height - viewport.Height));
            ScrollOwner?.InvalidateScrollInfo();
            InvalidateMeasure();
        }

        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            // Bounds are in panel coordinates, so a negative Top means above the view and a Bottom
            // past the viewport height means below it.
            Rect bounds = visual.TransformToAncestor(this).TransformBounds(rectangle);
            if (bounds.Top < 0)
            {
                SetVerticalOffset(offset.Y + bounds.Top);
            }
            else if (bounds.Bottom > viewport.Height)
            {
                // Scrolls down just enough to show the bottom, but never past the element's top,
                // so an element taller than the view shows its top.
                SetVerticalOffset(offset.Y + Math.Min(bounds.Top, bounds.Bottom - viewport.Height));
            }
            return rectangle;
        }

        /// <summary>
        /// Keyboard steps are a quarter of an item height, and wheel steps in MouseWheelUp and
        /// MouseWheelDown are half an item height.
        /// </summary>
        public void LineUp() => SetVerticalOffset(offset.Y - ItemHeight / 4);

        public void LineDown() => SetVerticalOffset(offset.Y + ItemHeight / 4);

        public void PageUp() => SetVerticalOffset(offset.Y - viewport.Height);

        public void PageDown() => SetVerticalOffset(offset.Y + viewport.Height);

        public void MouseWheelUp() => SetVerticalOffset(offset.Y - ItemHeight / 2);

        public void MouseWheelDown() => SetVerticalOffset(offset.Y + ItemHeight / 2);

        /// <summary>
        /// The panel scrolls only vertically, so the horizontal steps do nothing.
        /// </summary>
        public void LineLeft()
        {
        }

        public void LineRight()
        {
        }

        public void PageLeft()
        {
        }

        public void PageRight()
        {
        }

        public void MouseWheelLeft()
        {
        }

        public void MouseWheelRight()
        {
        }
    }
}
