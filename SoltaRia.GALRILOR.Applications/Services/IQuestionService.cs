namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// Messages to the user and the file pickers.
    /// </summary>
    public interface IQuestionService
    {
        void ShowError(string message);

        string OpenSDFFile(string title);

        bool ShowYesNoQuestion(string message);

        void ShowMessage(string message);

        string[] SelectFiles(string filepath, string title);

        string SelectImageFile(string filename);

        string CopyMoveFile(bool isCopy, string file, object owner);
    }
}
