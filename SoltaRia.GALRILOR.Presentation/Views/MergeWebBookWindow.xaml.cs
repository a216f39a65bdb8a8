/*
 * A window shown modally over a given owner, exported through MEF as IMergeWebBookView with a new
 * instance per import; it gives the site text box a hand cursor.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Input;
    using Applications.Services;
    using Applications.ViewModels;
    using Applications.Views;

    /// <summary>
    /// Interaction logic for MergeWebBookWindow.xaml.
    /// </summary>
    [Export(typeof(IMergeWebBookView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]

    public partial class MergeWebBookWindow : Window, IMergeWebBookView
    {
        #region Fields

        private readonly Lazy<MergeWebBookViewModel> viewModel;

        #endregion Fields
       
        #region Constructors

        public MergeWebBookWindow()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent because txtSite is only created by it; setting the
            // cursor earlier would hit a null field.
            this.txtSite.Cursor = Cursors.Hand;
        }

        #endregion Constructors

        #region Methods

        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
            // A non-Window owner throws InvalidCastException; null shows the dialog unowned.
            this.Owner = (Window)owner;
            this.ShowDialog();
        }

        #endregion Methods
    }
}
