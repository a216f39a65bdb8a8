/*
 * Shows version and product details read from the executing assembly, in a window created anew for
 * each import. Clicks on images and the buy button each pass a fixed web address to Process.Start.
 * ShowDialog replaces a calling dialog instead of stacking on it. When the caller has an owner of
 * its own, this window takes that owner and closes the caller before opening modally.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Diagnostics;
using SoltaRia.GALRILOR.Applications.Views;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Waf.Applications;
using System.Windows;

namespace SoltaRia.GALRILOR.Presentation.Views.Windows
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
     [Export(typeof(IAboutView))]
     [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class AboutWindow : Window, IAboutView
    {
        public AboutWindow()
        {
        
            InitializeComponent();
            
            System.Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            labelVersion.Text = ver.Major + "." + ver.Minor + "." + ver.Build;
            // Without an AssemblyProductAttribute the null-conditional yields null, and the
            // product box stays empty.
            txtProductName.Text = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyProductAttribute>()?.Product;

        }

        /// <summary>
        /// Each of these click handlers hands one fixed address to Process.Start, which opens it
        /// with the system's handler for that scheme.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            Process.Start("https://play.google.com/store/apps/details?id=com.example.reader");
        }

        private void pbBarnes_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.barnesandnoble.com/s/0000000000000");
        }

        private void pbOzon_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.ozon.ru/context/detail/id/00000000/");
        }

        private void pbPiter_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.piter.com/product/book/");
        }

        private void pbSafari_Click(object sender, EventArgs e)
        {
            Process.Start("https://itunes.apple.com/ru/book/book/id0000000000?l=en&mt=13");
        }

        private void pbGoogle_Click(object sender, EventArgs e)
        {
            Process.Start("https://play.google.com/store/books/details?id=BOOK_ID");
        }

        private void pbBooks_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.google.com/search?tbm=bks&q=Doe");
        }

        private void btnBuy_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.amazon.com/dp/0000000000");
        }

        private void lnkWebLinks_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
           
        }

        private void HyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {

        }
     
        #region IAboutView Members

        public void FocusFirstControl()
        { }

        /// <summary>
        /// Takes the place of a calling dialog: takes its owner and closes it, then opens
        /// modally. A caller that has no owner, as the main window, becomes the owner.
        /// </summary>
        public void ShowDialog(object owner)
        {
            // Precondition: owner must be a Window, since its Owner is read without a null check.
            var ownerview = owner as Window;
            // Example: opened from the top-level shell, whose Owner is null, the shell becomes the
            // owner. Opened from a dialog owned by the shell, the shell becomes the owner and that
            // dialog is closed.
            if (ownerview.Owner == null)
            {
                Owner = ownerview;
            }
            else
            {
                Owner = ownerview.Owner;
                // The caller is closed before ShowDialog blocks, so only this window remains modal
                // over the shared owner.
                ownerview.Close();
            }
            this.ShowDialog();
        }


        #endregion

        #region IAboutView Members


        void IAboutView.Close()
        {
            this.Close();
        }

        #endregion

        #region IView Members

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
