using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for DriveListWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IDriveListView))]
    public partial class DrivesWindow : IDriveListView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DrivesWindow"/> class.
        /// </summary>
        public DrivesWindow()
        {
            InitializeComponent();
        }

        private DriveListViewModel ViewModel
        {
            // Null until the DataContext holds a DriveListViewModel.
            get { return ((IView)this).DataContext as DriveListViewModel; }
        }
        /// <summary>
        /// Focuses the first control.
        /// </summary>
        public void FocusFirstControl()
        {
            lv.Focus();
        }

        /// <summary>
        /// Refreshes the item containers of the drive list so they show changed data.
        /// </summary>
        public void Refresh()
        {
            lv.Items.Refresh();
        }

        public void ShowDialog(object owner)
        {
            Owner = owner as System.Windows.Window;
            ThemeHelper.SelectComponents(this);
            ShowDialog();
        }

        void IDriveListView.Close()
        {
            Close();
        }

        /// <summary>
        /// The WPF DataContext, which the ViewModel property reads.
        /// </summary>
        object IView.DataContext { get { return DataContext; } set { DataContext = value; } }

        /// <summary>
        /// Intentionally empty, so keys pressed in the list get no special handling.
        /// </summary>
        private void lv_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
    }
}
