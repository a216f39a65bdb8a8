using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Models;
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
        /// <summary>
        /// Edit dialog for one publisher; a new instance is created on every import, so each dialog
        /// gets its own view model.
        /// </summary>
        public PublisherWindow()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(PublisherWindow_DataContextChanged);
        }
        /// <summary>
        /// Runs when the view model is swapped out: the outgoing one is reloaded from
        /// PublisherService unless OutUpdate is set, and then saved through UpdatePublisher.
        /// </summary>
        private void PublisherWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                PublisherViewModel viewmodel = e.OldValue as PublisherViewModel;
                if (viewmodel != null && viewmodel.OutUpdate == false)
                    viewmodel.Pubr = PublisherService.GetPublisher(viewmodel.Pubr);
                // Load is shown and refreshed before the blocking update so the busy indicator
                // paints; it is closed once UpdatePublisher returns.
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
        /// Takes the caller's owner, closes the calling window, then opens modally, so this dialog
        /// replaces its caller rather than stacking on it.
        /// </summary>
        public void ShowDialog(object owner)
        {
            var ownerview = owner as Window;
            Owner = ownerview.Owner;
            ownerview.Close();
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
