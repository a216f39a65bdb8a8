using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;

using SoltaRia.GALRILOR.Applications.Views.BookPresenter;

namespace SoltaRia.GALRILOR.Presentation.Views.BookPresenter
{
    [Export(typeof(IFullScreen3DView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FullScreen3DWindow : Window, IFullScreen3DView
    {
      
        /// <summary>
        /// The export is NonShared, so each import builds a new window. A closed WPF window cannot
        /// be shown again, so a fresh instance is needed each time.
        /// </summary>
        public FullScreen3DWindow()
        {
          

            InitializeComponent();
        }
        private void FullScreen3DWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
        }
        void IFullScreen3DView.Close()
        {
        }
    }
}
