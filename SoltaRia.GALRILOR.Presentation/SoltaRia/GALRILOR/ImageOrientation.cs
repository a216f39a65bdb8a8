namespace SoltaRia.GALRILOR
{
    /// <summary>
    /// Used with search within results.
    /// </summary>
    public enum ImageOrientation
    {
        /// <summary>
        /// Implicit value 0; inserting or reordering members changes stored numbers.
        /// </summary>
        Landscape,

        /// <summary>
        /// Implicit value 1.
        /// </summary>
        Portrait


    }
}
