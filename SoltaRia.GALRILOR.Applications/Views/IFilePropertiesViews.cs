namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// A window of a book file's properties or of one item of them, shown modal over its owner.
    /// Each view declares its own Close, which its window implements explicitly.
    /// </summary>
    public interface IMetadataDialogView : IDialogView
    {
        void FocusFirstControl();
    }

    /// <summary>
    /// The properties window of a PDF file: its document information.
    /// </summary>
    public interface IPDFPropertiesView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// The properties window of an EPUB file: the metadata of its package document.
    /// </summary>
    public interface IEpubPropertiesView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// The properties window of an FB2 file: its title-info.
    /// </summary>
    public interface IFB2PropertiesView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// The properties window of a MOBI file: its EXTH header.
    /// </summary>
    public interface IMobiPropertiesView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// Picks the role of a person of a book file (author, translator ...).
    /// </summary>
    public interface IAuthorTypeView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// Edits one genre of an FB2 file: its code and match.
    /// </summary>
    public interface IGenreTypeView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// Edits one identifier of a book file: its scheme and value.
    /// </summary>
    public interface IIdentifierView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// Edits one person of a book file: name and role.
    /// </summary>
    public interface IPersonView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// Edits one subject of a book file.
    /// </summary>
    public interface ISubjectView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// Shows the table of contents of a book file.
    /// </summary>
    public interface IFileTOCView : IMetadataDialogView
    {
        void Close();
    }

    /// <summary>
    /// Edits one sequence of an FB2 file: its name and number.
    /// </summary>
    public interface ISequenceTypeView : IMetadataDialogView
    {
        void Close();
    }
}
