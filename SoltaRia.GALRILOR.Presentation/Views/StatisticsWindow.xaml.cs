/*
 * A modal statistics window, exported through MEF as IStatisticsView with a new instance per
 * import. ShowDialog applies the presenter's right-to-left setting, sets the owner and shows the
 * window modally. On load, the window takes focus when the ClickingToSelectWord setting is on.
 */
using System;
using System.Windows;
using SoltaRia.GALRILOR.Applications.Presenters;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for StatisticsWindow.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IStatisticsView))]
    [System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class StatisticsWindow : Window, IStatisticsView
    {
        readonly System.Lazy<StatisticsViewModel> viewModel;

        public StatisticsWindow()
        {
            InitializeComponent();
        }

        private void StatisticsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus goes to the window itself rather than to a control, since FocusFirstControl
            // does nothing here.
            if (Properties.Settings.Default.ClickingToSelectWord) Focus();
        }

        public void FocusFirstControl()
        {

        }

        public void ShowDialog(object owner)
        {
            MainViewPresenter.ApplyRtl(this);
            Owner = (Window)owner;
            ShowDialog();
        }

        void IStatisticsView.Close() { Close(); }
    }
}
