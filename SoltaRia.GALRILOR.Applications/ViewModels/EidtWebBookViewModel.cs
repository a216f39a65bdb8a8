using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using AmazonHelper;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// A book found on the web, its title editable, and the check boxes of the fields that go into
    /// the library book.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class EidtWebBookViewModel : ModalDialogViewModel<IWebBookView>
    {
        [ImportingConstructor]
        public EidtWebBookViewModel(IWebBookView view) : base(view)
        {
            OkCommand = new DelegateCommand(() => { Accepted = true; ViewCore.Close(); });
        }

        public WebBook WebBook { get; set; }

        public FieldChoice Fields { get; set; } = new FieldChoice();

        public ICommand OkCommand { get; }

        public bool Accepted { get; private set; }

        public new bool ShowDialog(object owner)
        {
            base.ShowDialog(owner);
            return Accepted;
        }
    }
}
