/*
 * Window that shows a 3D model full screen, exported to MEF as IFullScreen3DView with a non-shared
 * policy, so each import gets a fresh window. The interface's Close is implemented explicitly and
 * forwards to Window.Close.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;

using System.Windows.Media.Media3D;
using SoltaRia.GALRILOR.Applications.ViewModels.BookPresenter;
using SoltaRia.GALRILOR.Applications.Views.BookPresenter;

namespace SoltaRia.GALRILOR.Presentation.Views.BookPresenter
{
    [Export(typeof(IFullScreen3DView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FullScreen3DWindow : Window, IFullScreen3DView
    {
      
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

        /// <summary>
        /// Shows the model of the 3D view over the whole screen until Esc is pressed.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            // The model comes from the Book3DViewModel held by this view. Without that view model,
            // or when its Model is not a Model3D, the content is set to null.
            fullModel.Content = ViewHelper.GetViewModel<Book3DViewModel>(this)?.Model as Model3D;
            ShowDialog();
        }
        void IFullScreen3DView.Close()
        {
            Close();
        }
    }
}
