/*
 * A modal tag list window, exported through MEF as ITagsListView with a new instance per import.
 * Its grid lv turns a left double-click on a selected row into the view model's edit command and
 * the Delete key into its remove command.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using System.Waf.Applications;
using DataGridRow = System.Windows.Controls.DataGridRow;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
	/// Interaction logic for TagsWindow.xaml
	/// </summary>
    [Export(typeof(ITagsListView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TagsWindow : Window, ITagsListView
    {
        /// <summary>
        /// Looked up through the WAF view extension on each access; nothing is cached.
        /// </summary>
        private TagsListViewModel ViewModel
        {
            get { return ((IView)this).GetViewModel<TagsListViewModel>(); }
        }

        public TagsWindow()
        {
            InitializeComponent();
        }

        private void TagsWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public void FocusFirstControl() { lv.Focus(); }

        public void Refresh() { lv.Items.Refresh(); }

        private void lv_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            // Double-clicks with the right or middle button, and double-clicks when no row is
            // selected (index -1), are ignored. The command is given no parameter.
            if (lv.SelectedIndex != -1) if ((e as MouseButtonEventArgs).ChangedButton == MouseButton.Left) ViewModel.EditCommand.Execute(null);
        }
        private void DataGridSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        private void lv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes a row only when the selected index is 2 or more, so this key never
            // removes the first two rows (index 0 and 1).
            if (lv.SelectedIndex > 1 && e.Key == Key.Delete) ViewModel.RemoveCommand.Execute(null);
        }
    }
}
