using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using AmazonHelper;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The library book beside the book found for it on the web, with the site it was found on;
    /// Merge takes the fields the transfer options choose.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class MergeWebBookViewModel : ModalDialogViewModel<IMergeWebBookView>
    {
        [ImportingConstructor]
        public MergeWebBookViewModel(IMergeWebBookView view) : base(view)
        {
            MergeCommand = new DelegateCommand(() => { Accepted = true; ViewCore.Close(); });
            OptionsCommand = new DelegateCommand(() => EditOptions?.Invoke(this));
        }

        public Book Book { get; set; }

        public WebBook WebBook { get; set; }

        public string Site { get; set; }

        public FieldChoice Fields { get; set; } = new FieldChoice();

        public ICommand MergeCommand { get; }

        public ICommand OptionsCommand { get; }

        /// <summary>
        /// Opens the transfer options for this merge; the controller sets it.
        /// </summary>
        public Action<MergeWebBookViewModel> EditOptions { get; set; }

        public bool Accepted { get; private set; }

        public new bool ShowDialog(object owner)
        {
            base.ShowDialog(owner);
            return Accepted;
        }
    }
}
