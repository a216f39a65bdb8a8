namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// Messages to the user and the file pickers.
    /// </summary>
    public interface IQuestionService
    {
        void ShowError(string message);

        string OpenSDFFile(string title);

        void ShowMessage(string message);

        bool ShowYesNoQuestion(string message);

        string SaveCSVFile(string title);

        string OpenTXTCSVFile();

        string SelectXMLFile();

        string SelectFolder(string dir);

        string CopyMoveFile(bool isCopy, string file, object owner);

        /// <summary>
        /// Copies the file, showing the progress; false when the copy was cancelled or failed.
        /// </summary>
        bool CopyFile(string source, string destination, object owner);

        string[] SelectFiles(string filepath, string title);

        string SelectImageFile(string filename);

        void ShowSplashMessage(string mess);

        void SplashEndDisplay();
    }
}
