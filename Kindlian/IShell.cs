namespace Kindlian
{
    /// <summary>
    /// The main window's view model.
    /// </summary>
    public interface IShell
    {
    }
}
