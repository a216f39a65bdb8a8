namespace SoltaRia.GALRILOR.GPictureSearch
{
    /// <summary>
    /// Used to search for images of certain file types.
    /// </summary>
    public enum SearchImageFileType
    {

        ///<summary>All</summary>
        All,
        ///<summary>Jpg</summary>
        Jpg,
        ///<summary>Png</summary>
        Png,
        ///<summary>Gif</summary>       
        Gif,
        ///<summary>Bmp</summary>
        Bmp


    }
}
