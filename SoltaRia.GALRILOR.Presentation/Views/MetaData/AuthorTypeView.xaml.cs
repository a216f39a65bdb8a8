using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation.Views.MetaData
{
    /// <summary>
    /// Interaction logic for AuthorTypeView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAuthorTypeView))]
    public partial class AuthorTypeWindow : Window, IAuthorTypeView
    {
        /// <summary>
        /// Exported as NonShared, so each role choice opens a new window; a closed window cannot be
        /// shown again.
        /// </summary>
        public AuthorTypeWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only Focus the first control since the binding will be updated only on LostFocus.
        /// </summary>
        public void FocusFirstControl()
        {
            
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        #region IAuthorTypeView Members

        /// <summary>
        /// Explicit implementation so callers holding only the view interface can close the dialog.
        /// </summary>
        void IAuthorTypeView.Close()
        {
            Close();
        }

        #endregion

        /// <summary>
        /// Exposes the WPF DataContext through the view interface so the view model can be
        /// attached.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
