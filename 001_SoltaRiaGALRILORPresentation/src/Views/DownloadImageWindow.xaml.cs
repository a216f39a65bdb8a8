using System.ComponentModel.Composition;
using System;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Domain.DTO;
using SoltaRia.GALRILOR.Domain.Data.Repositories;
using SoltaRia.GALRILOR.Applications;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for DownloadImageWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IDownloadImageView))]
    public partial class DownloadImageWindow : IDownloadImageView
    {
        private readonly Lazy<DownloadImageViewModel> viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadImageWindow"/> class.
        /// </summary>
        public DownloadImageWindow()
        {
            InitializeComponent();    
        }

        void DownloadImageWindow_Closed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Theming is applied on Loaded here, not in ShowDialog as in the other dialogs.
        /// </summary>
        void DownloadImageWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ThemeHelper.SelectComponents(this);            
        }

        /// <summary>
        /// Rewrites the stored wall-image setting with its sixth field forced to "false", then
        /// opens the dialog; if the setting cannot be read, no dialog is shown.
        /// </summary>
        public void ShowDialog(object owner)
        {
            IWallImageService wallService = RepositoryFactory.WallImageService;
            string settingValue = "";
            if (!wallService.GetWallImage(-1, DownloadImageViewModel.SettingKey, out settingValue))
                return;
            // The setting is a '|'-separated list that must hold at least eight fields; fewer
            // makes the indexing below throw.
            String[] split = settingValue.Split(new Char[] { '|' });
            split[5] = "false";

            settingValue = string.Join("|", split);
            // Field order is background colour, caption colour, three flags, the forced sixth
            // flag, font colour and header colour; a non-boolean flag makes Boolean.Parse throw.
            wallService.SetWallImage(new WallImageDTO { ID = -1, Book_count = 1, ShowCaption = Boolean.Parse(split[2]), StackedView = Boolean.Parse(split[3]), ShowBorder = Boolean.Parse(split[4]), AutoScroll = Boolean.Parse(split[5]), BgColor = split[0], CaptionColor = split[1], FontColor = split[6], HeaderColor = split[7] });

               ShowDialog();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();
        }

        void IDownloadImageView.Close()
        {
            Close();
        }

object IView.DataContext { get { return DataContext; } set { DataContext = value; } }

       
    }
}
