namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// What the presentation layer sets up before the views are shown.
    /// </summary>
    public interface IPresentationController
    {
        void InitializeCultures();
    }
}
