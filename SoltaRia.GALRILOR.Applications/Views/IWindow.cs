namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// A view shown as a window of its own.
    /// </summary>
    public interface IWindow
    {
        void Close();
    }
}
