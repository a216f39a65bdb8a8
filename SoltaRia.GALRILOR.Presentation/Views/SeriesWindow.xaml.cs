/*
 * Hosts the window that edits one series, exported as ISeriesView and created anew for each
 * import. Its work happens when the DataContext is replaced. The outgoing SeriesViewModel is
 * reverted unless OutUpdate is set, and then UpdateSeries runs while a Load window is open. The
 * remaining members pass focus, modal show, close and DataContext from the view interface to the
 * WPF window.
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
    /// Interaction logic for SeriesWindow.xaml
    /// </summary>
     [Export(typeof(ISeriesView))]
     [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class SeriesWindow : Window, ISeriesView
    {
        public SeriesWindow()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent so every later DataContext assignment,
            // including a reset to null, reaches the handler.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(SeriesWindow_DataContextChanged);
        }
        /// <summary>
        /// When the view model is swapped out, its series gets the saved values back unless
        /// OutUpdate is set, and then UpdateSeries runs behind the busy indicator.
        /// </summary>
        private void SeriesWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The first assignment has a null OldValue and does nothing.
            if (e.OldValue != null)
            {
                SeriesViewModel viewmodel = e.OldValue as SeriesViewModel;
                // An old context of any other type is ignored.
                if (viewmodel == null)
                    return;
                if (viewmodel.OutUpdate == false)
                    viewmodel.Revert();
                // UpdateSeries runs synchronously on the UI thread between opening and closing the
                // Load window.
                Load load = new Load();
                load.Show();
                load.Refresh();
                viewmodel.UpdateSeries();
                load.Close();
            }
        }

        #region ISeriesView Members
        public void FocusFirstControl()
        {
            txtSeriesName.Focus();
        }
        /// <summary>
        /// Opens modally over the calling window.
        /// </summary>
        public void ShowDialog(object owner)
        {
            // If the caller is not a Window, Owner becomes null and the dialog opens unowned.
            Owner = owner as Window;
            this.ShowDialog();
        }
        #endregion

        #region ISeriesView Members


        void ISeriesView.Close()
        {
            this.Close();
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Passes straight through, so a value set via IView triggers the DataContextChanged
        /// handler.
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
