namespace MeltaDex.ReaderService.Common
{
    /// <summary>
    /// The layouts of an image book, in the order of SettingsController.ImageViewType.
    /// </summary>
    public enum ViewType
    {
        Slider,
        List,
        Flip
    }
}
