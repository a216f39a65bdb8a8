namespace MeltaDex.ReaderService.Common
{
    /// <summary>
    /// How image pages are fitted to the view.
    /// </summary>
    public enum ZoomType
    {
        FixZoom,
        FitToWidth,
        FitToPage,
        ActualSize,

        // The views name the same modes under these names.
        FitWidth = FitToWidth,
        FitHeight = FitToPage,
        UserDefined = FixZoom
    }
}
