/*
 * Shows a single book image enlarged in a popup centred on the application's main window.
 * HtmlBookViewModel fills HtmlImagePath, Width, Height and MainView before showing it. AttachView
 * sets up the Popup, GetView returns it, and Close hides it.
 */
using System;
using Caliburn.Micro;
using System.Windows;
using System.Windows.Controls.Primitives;


namespace MeltaDex.Reader.ViewModels
{
    public class ZoomPanelViewModel : Screen, IViewAware
    {
        /// <summary>
        /// Holds either a data URI or a file path under the book's temporary folder.
        /// </summary>
        private string htmlImagePath;
        private Popup popup;
        private double width;

        private double height;

        public event EventHandler<ViewAttachedEventArgs> ViewAttached = delegate { };



        public void AttachView(object view, object context = null)
        {
            if (view is Popup)
            {
                popup = view as Popup;                
                popup.StaysOpen = false;
                popup.Placement = PlacementMode.Center;
                popup.PopupAnimation = PopupAnimation.Fade;
                // Centred on the main window rather than the book view, unlike the options popup.
                popup.PlacementTarget = Application.Current.MainWindow;
                popup.AllowsTransparency = true;
            }

            ViewAttached(this, new ViewAttachedEventArgs { Context = context, View = popup });
        }

        public string HtmlImagePath
        {
            get
            {
                return htmlImagePath;
            }
            set
            {
                htmlImagePath = value;
                NotifyOfPropertyChange(() => HtmlImagePath);
            }
        }

        public string ImageBase64
        {
            get;
            set;
        }

        public void Close()
        {
            // Expects AttachView to have stored a Popup, since the stored popup is the view
            // returned here.
            var view = GetView() as Popup;
            view.IsOpen = false;
        }
        public double Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
                NotifyOfPropertyChange(() => Width);
            }
        }
        /// <summary>
        /// Like Width, this is copied from the web control's size when the panel is created.
        /// </summary>
        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
                NotifyOfPropertyChange(() => Height);
            }
        }
        public System.Windows.Controls.UserControl MainView
        {
            get;
            set;
        }




        public override object GetView(object context = null)
        {
            return popup;
        }
    }
}
