namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Media3D;

    using NLog;

    using SoltaRia.GALRILOR.Applications.Helpers;
    using SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter;
    using SoltaRia.GALRILOR.Applications.Views.BookPresenter;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Presentation.Helpers;
    using SoltaRia.GALRILOR.Applications.Collections;
    using SoltaRia.GALRILOR.Applications.ReaderService;
    using Microsoft.Win32;
    using System.Windows.Media.Effects;
    using System.Runtime;
    using SoltaRia.GALRILOR.Applications.Properties;
    using SoltaRia.Controls;
    using SoltaRia.GALRILOR.Domain;

    [System.ComponentModel.Composition.Export(typeof(IBook3DView))]
    public partial class Book3DControl : System.Windows.Controls.UserControl, IBook3DView
    {

        private readonly System.Lazy<SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter.Book3DViewModel> viewModel;

        /// <summary>
        /// The tracker is created before InitializeComponent so it already exists when XAML-wired
        /// events run.
        /// </summary>
        private readonly CameraTracker cameraTracker;

        /// <summary>
        /// No PartCreationPolicy is given, so MEF's default policy decides whether importers share
        /// this control.
        /// </summary>
        public Book3DControl()
        {
            this.cameraTracker = new CameraTracker();
            this.InitializeComponent();
        }

        private void Book3DControlLoaded(Object sender, RoutedEventArgs e)
        {
        }

        public void SetupCamera()
        {
		}

        public void ResetCamera()
        {

        }

        public void LoadModel()
        {
            
        }

        public void SaveState()
        {
        }

        public void CreateSnapShotMethod()
        {
           
        }
    }
}
