/*
 * Genre edit dialog exported as a new window per import; it focuses the name box on request and
 * shows itself modally over a given owner window.
 */
using System.Windows;
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Applications.ViewModels;
using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [Export(typeof(IGenreView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class GenreWindow : Window, IGenreView
    {
        public GenreWindow()
        {
            this.InitializeComponent();
            
        }


        #region Properties More Windows

        private void GenreWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Each new DataContext starts with the first entry of the parent-genre list selected,
            // replacing any earlier choice.
            this.cmbParentGenre.SelectedIndex = 0;
        }


        public void FocusFirstControl()
        {
            txtGenreName.Focus();
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        void IGenreView.Close()
        {
            Close();
        }
        #endregion

    }
}
