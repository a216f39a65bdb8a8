/*
 * Holds the choices of the transfer options dialog. Nineteen flags read and write a FieldChoice
 * under their own property name, so replacing Fields changes what they all show; the other two are
 * plain properties that start true. The front cover folders are kept as one text with a line per
 * folder and offered split as an array. ShowDialog reports whether OK closed the dialog.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Which fields of web books go into library books (the window's 21 flags) and the folders
    /// front covers are saved into, one a line; Book is the library book the choice is for.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class TransferOptionsViewModel : ModalDialogViewModel<ITransferOptionsView>
    {
        [ImportingConstructor]
        public TransferOptionsViewModel(ITransferOptionsView view) : base(view)
        {
            // Accepted is set only here, so closing the dialog any other way leaves it false.
            OkCommand = new DelegateCommand(() => { Accepted = true; ViewCore.Close(); });
        }

        public Book Book { get; set; }

        /// <summary>
        /// A new FieldChoice per dialog; a caller may assign its own before showing, and the flags
        /// then read their values from it.
        /// </summary>
        public FieldChoice Fields { get; set; } = new FieldChoice();

        public ICommand OkCommand { get; }

        public bool Accepted { get; private set; }

        /// <summary>
        /// The key is the property's own name, so renaming a property changes the key under which
        /// FieldChoice keeps its flag.
        /// </summary>
        public bool Transfer_ratetitle { get { return Fields.Option(nameof(Transfer_ratetitle)); } set { Fields.SetOption(nameof(Transfer_ratetitle), value); } }
        public bool Transfer_Split { get { return Fields.Option(nameof(Transfer_Split)); } set { Fields.SetOption(nameof(Transfer_Split), value); } }
        public bool Transfer_Binding { get { return Fields.Option(nameof(Transfer_Binding)); } set { Fields.SetOption(nameof(Transfer_Binding), value); } }
        public bool Transfer_Weight { get { return Fields.Option(nameof(Transfer_Weight)); } set { Fields.SetOption(nameof(Transfer_Weight), value); } }
        public bool Transfer_Price { get { return Fields.Option(nameof(Transfer_Price)); } set { Fields.SetOption(nameof(Transfer_Price), value); } }
        public bool Transfer_Size { get { return Fields.Option(nameof(Transfer_Size)); } set { Fields.SetOption(nameof(Transfer_Size), value); } }
        public bool Transfer_Snapshot { get { return Fields.Option(nameof(Transfer_Snapshot)); } set { Fields.SetOption(nameof(Transfer_Snapshot), value); } }
        /// <summary>
        /// Not stored in Fields; it starts true and lives only on this object.
        /// </summary>
        public bool Transfer_ratecontents { get; set; } = true;
        public bool Transfer_WebLinks { get { return Fields.Option(nameof(Transfer_WebLinks)); } set { Fields.SetOption(nameof(Transfer_WebLinks), value); } }
        public bool Transfer_Thumbs { get { return Fields.Option(nameof(Transfer_Thumbs)); } set { Fields.SetOption(nameof(Transfer_Thumbs), value); } }
        public bool Transfer_Authors { get { return Fields.Option(nameof(Transfer_Authors)); } set { Fields.SetOption(nameof(Transfer_Authors), value); } }
        public bool Transfer_Genres { get { return Fields.Option(nameof(Transfer_Genres)); } set { Fields.SetOption(nameof(Transfer_Genres), value); } }
        public bool Transfer_Publisher { get { return Fields.Option(nameof(Transfer_Publisher)); } set { Fields.SetOption(nameof(Transfer_Publisher), value); } }
        /// <summary>
        /// Like Transfer_ratecontents, kept on this object rather than in Fields, starting true.
        /// </summary>
        public bool Transfer_Series { get; set; } = true;
        public bool Transfer_Publish_Date { get { return Fields.Option(nameof(Transfer_Publish_Date)); } set { Fields.SetOption(nameof(Transfer_Publish_Date), value); } }
        public bool Transfer_ISBN { get { return Fields.Option(nameof(Transfer_ISBN)); } set { Fields.SetOption(nameof(Transfer_ISBN), value); } }
        public bool Transfer_EAN13 { get { return Fields.Option(nameof(Transfer_EAN13)); } set { Fields.SetOption(nameof(Transfer_EAN13), value); } }
        public bool Transfer_Pages { get { return Fields.Option(nameof(Transfer_Pages)); } set { Fields.SetOption(nameof(Transfer_Pages), value); } }
        public bool Transfer_Edition { get { return Fields.Option(nameof(Transfer_Edition)); } set { Fields.SetOption(nameof(Transfer_Edition), value); } }
        public bool Transfer_Cover_Front { get { return Fields.Option(nameof(Transfer_Cover_Front)); } set { Fields.SetOption(nameof(Transfer_Cover_Front), value); } }
        public bool Transfer_Cover_Back { get { return Fields.Option(nameof(Transfer_Cover_Back)); } set { Fields.SetOption(nameof(Transfer_Cover_Back), value); } }

        /// <summary>
        /// The folders of txtFrontCoverFolder, one a line.
        /// </summary>
        public string FrontCoverFolders { get; set; }

        public string[] TransferFrontCoverFolder
        {
            // Splits on the platform line break or a bare "\n" and drops empty lines. Example:
            // "C:\A\n\nC:\B" gives two folders.
            get { return (FrontCoverFolders ?? string.Empty).Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries); }
            // Joins the folders with the platform line break, so reading them back gives the same
            // non-empty folders.
            set { FrontCoverFolders = string.Join(Environment.NewLine, value); }
        }

        /// <summary>
        /// Hides the base ShowDialog to return, once the dialog has closed, whether OK was chosen.
        /// </summary>
        public new bool ShowDialog(object owner)
        {
            base.ShowDialog(owner);
            return Accepted;
        }
    }
}
