namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IScanListView : IShowDialogView
    {
        void Close();

        void BeginInitManual();

        void EndInitManual();

        void SelectAll();

        void Refresh();

        void FocusFirstControl();
    }

    public interface IAddExtensionView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IFileParserView : IShowDialogView
    {
        void Close();

        void BeginInitManual();

        void EndInitManual();

        void FocusFirstControl();
    }

    /// <summary>
    /// A row of the file parser's list: CheckBook is "Encontrado" when title and author were found.
    /// </summary>
    public interface IDataGridBookItemView
    {
        string CheckBook { get; }
    }

    public interface ISelectBookFileView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IMergeBookFiles : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IFileFinderView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IDuplicateBooksView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }
}
