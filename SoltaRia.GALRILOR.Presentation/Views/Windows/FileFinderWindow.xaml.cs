/*
 * Shows file entries in a grid, in a window created fresh for each import. Rows whose FileInfo has
 * the .bck extension are drawn light gray, and every other row is drawn black. ShowDialog replaces
 * its caller: the new window takes the caller's owner and closes the caller before opening
 * modally.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.Controls;
using Microsoft.Win32;

namespace SoltaRia.GALRILOR.Presentation.Views.Windows
{
    /// <summary>
    /// Interaction logic for FileFinderWindow.xaml
    /// </summary>
     [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
     [Export(typeof(IFileFinderView))]
    public partial class FileFinderWindow : Window,IFileFinderView
    {
        public FileFinderWindow()
        {
            InitializeComponent();
        }
        #region IFileFinderView Members

        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
            var ownerview = owner as Window;
            // Precondition: owner must be a Window. The new window takes its caller's owner, one
            // level up, and then closes the caller before blocking in ShowDialog.
            Owner = ownerview.Owner;
            ownerview.Close();
            this.ShowDialog();
        }


        #endregion
        private void DataGrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            try
            {
                // Extension includes the dot and == is case-sensitive, so "a.bck" turns gray while
                // "a.BCK" stays black.
                if (((System.IO.FileInfo)(e.Row.DataContext)).Extension == ".bck")
                { e.Row.Foreground = Brushes.LightGray; }
                else
                { e.Row.Foreground = Brushes.Black; }

            }
            catch { e.Row.Foreground = Brushes.Black; }
        }

        #region IFileFinderView Members


        void IFileFinderView.Close()
        {
            this.Close();
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Passes straight through to the WPF DataContext.
        /// </summary>
        object IView.DataContext
        {
            get
            {
                return DataContext;
            }
            set
            {
                DataContext = value;
            }
        }


        #endregion
    }
}
