namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// Messages to the user and the file pickers.
    /// </summary>
    public interface IQuestionService
    {
        void ShowError(string message);

        string OpenSDFFile(string title);

        void ShowSplashMessage(string mess);

        void SplashEndDisplay();

        string SelectFolder(string dir);
    }
}
