/*
 * Hosts the main application window, exported as IShellView without the NonShared policy the other
 * windows carry. Outside the designer, the constructor loads the window icon from an application
 * resource before the XAML is initialized. The explicit IShellView members forward Show, Close,
 * Closing and Loaded to the WPF window, so code that holds only the interface can drive the window
 * and subscribe to its events.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;
using System.Windows.Threading;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Domain;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock.Layout.Serialization;
using MeltaDex.ReaderService;
using System.IO;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for ShellWindow.xaml
    /// </summary>
     [Export(typeof(IShellView))]
    public partial class ShellWindow : Window, IShellView
    {
        #region Constructors
        public ShellWindow()
        {
            // In design mode the icon load is skipped and the designer only runs
            // InitializeComponent.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // The relative URI is resolved against the application's resources, and the
                // returned stream holds the .ico data.
                System.Windows.Resources.StreamResourceInfo iconResourceInfo = System.Windows.Application.GetResourceStream(
                         new Uri("Images/Icons/books_blue.ico", UriKind.Relative));
                // BitmapFrame.Create decodes the icon stream into an image that Window.Icon
                // accepts.
                this.Icon = System.Windows.Media.Imaging.BitmapFrame.Create(iconResourceInfo.Stream);
            }
            InitializeComponent();
        }
        #endregion
       
        #region IShellView Members

        public void FocusFirstControl()
        {
        }

        void IShellView.Show()
        {
           this.Show();
        }

        void IShellView.Close()
        {
            this.Close();
        }

        /// <summary>
        /// Handlers are attached to the window's own Closing event, so a subscriber can cancel the
        /// close through CancelEventArgs.
        /// </summary>
        event CancelEventHandler IShellView.Closing
        {
            add { Closing += value; }
            remove { Closing -= value; }
        }

        /// <summary>
        /// This forwards to the window's real Loaded event, so interface subscribers run when the
        /// window finishes loading.
        /// </summary>
        event RoutedEventHandler IShellView.Loaded
        {
            add { Loaded += value; }
            remove { Loaded -= value; }
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Passes straight through to the WPF DataContext.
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
