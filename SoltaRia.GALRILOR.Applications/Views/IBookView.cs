namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The book editor. Its place on the screen is kept between openings.
    /// </summary>
    public interface IBookView : IDialogView
    {
        double Left { get; set; }

        double Top { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        void FocusFirstControl();

        void Close();
    }
}
