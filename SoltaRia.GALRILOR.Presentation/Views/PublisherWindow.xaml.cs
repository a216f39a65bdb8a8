/*
 * Hosts the window that edits one publisher, exported as IPublisherView with NonShared creation,
 * so each import gets a new window. Everything happens when its DataContext is replaced. The
 * outgoing PublisherViewModel is reverted unless OutUpdate is set, and then UpdatePublisher runs
 * while a Load window is open. The other members map the view interface's focus, modal show, close
 * and DataContext onto the WPF window.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.Services;
using MeltaDex.ReaderService;
using SoltaRia.GALRILOR.Applications.ViewModels;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for PublisherWindow.xaml
    /// </summary>
     [Export(typeof(IPublisherView))]
     [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class PublisherWindow : Window, IPublisherView
    {
        public PublisherWindow()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, so the handler sees every later DataContext
            // assignment, including a reset to null.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(PublisherWindow_DataContextChanged);
        }
        /// <summary>
        /// Runs when the view model is swapped out: the outgoing one gives its publisher the saved
        /// values back unless OutUpdate is set, and then refreshes it through UpdatePublisher.
        /// </summary>
        private void PublisherWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the outgoing value matters, so the first assignment, where OldValue is null,
            // does nothing here.
            if (e.OldValue != null)
            {
                PublisherViewModel viewmodel = e.OldValue as PublisherViewModel;
                // An old context that is not a PublisherViewModel is left alone and nothing is
                // updated.
                if (viewmodel == null)
                    return;
                if (viewmodel.OutUpdate == false)
                    viewmodel.Revert();
                // The Load window is opened before UpdatePublisher and closed after it, and the
                // call runs synchronously between the two on the UI thread.
                Load load = new Load();
                load.Show();
                load.Refresh();
                viewmodel.UpdatePublisher();
                load.Close();
            }
        }

        #region IPublisherView Members
        public void FocusFirstControl()
        {
            txtPublisherName.Focus();
        }
        /// <summary>
        /// Opens modally over the calling window.
        /// </summary>
        public void ShowDialog(object owner)
        {
            // A caller that is not a Window gives a null Owner, so the dialog then opens with no
            // owner.
            Owner = owner as Window;
            this.ShowDialog();
        }
        #endregion

        #region IPublisherView Members


        void IPublisherView.Close()
        {
            this.Close();
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Passes straight through to the WPF DataContext, so a value set through IView fires the
        /// DataContextChanged handler above.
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
