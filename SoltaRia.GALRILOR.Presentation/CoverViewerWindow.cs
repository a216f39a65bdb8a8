/*
 * A modal cover viewer, exported to MEF as ICoverViewerView with a new instance per import.
 * SetSize sizes the zoom box's view finder without going below its minimum. Any mouse press on the
 * grid closes the window, and ShowDialog(owner) attaches the owner only for centered startup.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Media.Animation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation
{
    /// <summary>
    /// Interaction logic for CoverViewerWindow.xaml
    /// </summary>
    [Export(typeof(ICoverViewerView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class CoverViewerWindow : ICoverViewerView
    {
        public CoverViewerWindow()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Each side is clamped to the zoom box's minimum: width 50 with MinWidth 100 gives 100,
		/// while width 300 stays 300.
		/// </summary>
		public void SetSize(double width, double height)
		{
			this.zoomBox.ViewFinderSize = new Size(width > this.zoomBox.MinWidth ? width : this.zoomBox.MinWidth, height > this.zoomBox.MinHeight ? height : this.zoomBox.MinHeight);
		}

		public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
            // The cast happens first, so an owner that is not a Window throws whatever the startup
            // location is.
            var window = (Window)owner;
            var startupLocation = WindowStartupLocation;

            try
            {
                if (startupLocation == WindowStartupLocation.CenterOwner)
                {
                    Owner = window;
                }

                ShowDialog();
            }
            finally
            {
                // The saved startup location is put back in the finally block, so it is restored
                // even if ShowDialog throws.
                WindowStartupLocation = startupLocation;
            }
        }

        /// <summary>
        /// Any mouse button pressed on the grid closes the viewer.
        /// </summary>
        private void grd_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Close();
        }

        object IView.DataContext
        {
            get { return base.DataContext; }
            set { base.DataContext = value; }
        }

        void ICoverViewerView.Close()
        {
            base.Close();
        }
    }
}
