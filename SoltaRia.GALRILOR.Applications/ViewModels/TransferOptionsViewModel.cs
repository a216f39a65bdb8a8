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
            OkCommand = new DelegateCommand(() => { Accepted = true; ViewCore.Close(); });
        }

        public Book Book { get; set; }

        public FieldChoice Fields { get; set; } = new FieldChoice();

        public ICommand OkCommand { get; }

        public bool Accepted { get; private set; }

        public bool Transfer_ratetitle { get { return Fields["Title"]; } set { Fields["Title"] = value; } }
        public bool Transfer_Split { get { return Fields["SubTitle"]; } set { Fields["SubTitle"] = value; } }
        public bool Transfer_Binding { get { return Fields["Binding"]; } set { Fields["Binding"] = value; } }
        public bool Transfer_Weight { get { return Fields["Weight"]; } set { Fields["Weight"] = value; } }
        public bool Transfer_Price { get { return Fields["Price"]; } set { Fields["Price"] = value; } }
        public bool Transfer_Size { get { return Fields["Height"]; } set { Fields["Height"] = Fields["Width"] = Fields["Length"] = value; } }
        public bool Transfer_Snapshot { get { return Fields["Description"]; } set { Fields["Description"] = value; } }
        public bool Transfer_ratecontents { get; set; } = true;
        public bool Transfer_WebLinks { get { return Fields["Link"]; } set { Fields["Link"] = value; } }
        public bool Transfer_Thumbs { get { return Fields["Thumb"]; } set { Fields["Thumb"] = value; } }
        public bool Transfer_Authors { get { return Fields["Authors"]; } set { Fields["Authors"] = value; } }
        public bool Transfer_Genres { get { return Fields["Genres"]; } set { Fields["Genres"] = value; } }
        public bool Transfer_Publisher { get { return Fields["Publisher"]; } set { Fields["Publisher"] = value; } }
        public bool Transfer_Series { get; set; } = true;
        public bool Transfer_Publish_Date { get { return Fields["Date"]; } set { Fields["Date"] = value; } }
        public bool Transfer_ISBN { get { return Fields["ISBN10"]; } set { Fields["ISBN10"] = value; } }
        public bool Transfer_EAN13 { get { return Fields["ISBN13"]; } set { Fields["ISBN13"] = value; } }
        public bool Transfer_Pages { get { return Fields["Pages"]; } set { Fields["Pages"] = value; } }
        public bool Transfer_Edition { get { return Fields["Edition"]; } set { Fields["Edition"] = value; } }
        public bool Transfer_Cover_Front { get { return Fields["FrontCover"]; } set { Fields["FrontCover"] = value; } }
        public bool Transfer_Cover_Back { get { return Fields["BackCover"]; } set { Fields["BackCover"] = value; } }

        /// <summary>
        /// The folders of txtFrontCoverFolder, one a line.
        /// </summary>
        public string FrontCoverFolders { get; set; }

        public string[] TransferFrontCoverFolder
        {
            get { return (FrontCoverFolders ?? string.Empty).Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries); }
            set { FrontCoverFolders = string.Join(Environment.NewLine, value); }
        }

        public new bool ShowDialog(object owner)
        {
            base.ShowDialog(owner);
            return Accepted;
        }
    }
}
