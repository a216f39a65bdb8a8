using System.Windows;

namespace MeltaDex.ReaderService.Models
{
    /// <summary>
    /// One page of an image book, by its 0-based index.
    /// </summary>
    public class ImagePage
    {
        public ImagePage(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    /// <summary>
    /// The quarter turns a page can be shown at, clockwise and contiguous from None.
    /// </summary>
    public enum ImageRotation
    {
        None,
        Rotate90,
        Rotate180,
        Rotate270
    }

    /// <summary>
    /// A page's size with the space its margins add: VerticalOffset above and below it,
    /// HorizontalOffset left and right of it.
    /// </summary>
    public struct PageRowBound
    {
        public PageRowBound(Size size, double verticalOffset, double horizontalOffset)
        {
            Size = size;
            VerticalOffset = verticalOffset;
            HorizontalOffset = horizontalOffset;
        }

        public Size Size { get; }

        public double VerticalOffset { get; }

        public double HorizontalOffset { get; }
    }

    public class PageDisplaySettings
    {
        public PageDisplaySettings(int imagesPerRow, double horizontalOffsetBetweenPages, ImageRotation rotation, double zoomFactor, bool isBookMode)
        {
            ImagesPerRow = imagesPerRow;
            HorizontalOffsetBetweenPages = horizontalOffsetBetweenPages;
            Rotation = rotation;
            ZoomFactor = zoomFactor;
            IsBookMode = isBookMode;
        }

        public int ImagesPerRow { get; }

        public double HorizontalOffsetBetweenPages { get; }

        public ImageRotation Rotation { get; set; }

        /// <summary>
        /// 1 shows pages at their pixel size.
        /// </summary>
        public double ZoomFactor { get; set; }

        public bool IsBookMode { get; }
    }
}
