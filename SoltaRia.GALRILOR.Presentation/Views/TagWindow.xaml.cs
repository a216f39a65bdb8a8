/*
 * A modal tag editor window, exported through MEF as ITagView with a new instance per import.
 * ShowDialog casts the owner to Window, sets it and shows the dialog modally.
 */
using System.ComponentModel.Composition;
using System.Windows;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
	/// Interaction logic for TagWindow.xaml
	/// </summary>
    [Export(typeof(ITagView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TagWindow : Window, ITagView
    {
        public TagWindow()
        {
            InitializeComponent();
        }

        private void TagWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public void FocusFirstControl()
        {
            // The author name text box is the control that gets the first focus.
            txtAuthorName.Focus();
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        void ITagView.Close() { Close(); }

    }
}
