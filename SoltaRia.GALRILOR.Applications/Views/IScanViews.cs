/*
 * View contracts for the scanning and file dialogs. Each can be closed and can focus its first
 * control, apart from the plain row interface IDataGridBookItemView. The scan list and the file
 * parser add a BeginInitManual and EndInitManual pair.
 */
namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// Only the scan list can also select all its rows and refresh itself.
    /// </summary>
    public interface IScanListView : IDialogView
    {
        void Close();

        void BeginInitManual();

        void EndInitManual();

        void SelectAll();

        void Refresh();

        void FocusFirstControl();
    }

    public interface IAddExtensionView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IFileParserView : IDialogView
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

    public interface ISelectBookFileView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IMergeBookFiles : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IFileFinderView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IDuplicateBooksView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }
}
