/*
 * A WPF window exported through MEF as a non-shared IBooksFormatConverterView, so each import gets
 * a new instance. It hosts an inner control named view, hides that control's status bar and passes
 * focus requests to it. The interface members map onto the window's own Topmost, Show, ShowDialog
 * and Close, and IsActive reports visibility rather than WPF activation.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IBooksFormatConverterView))]
    public partial class BooksFormatConverterView : Window, IBooksFormatConverterView
    {
        public BooksFormatConverterView()
        {
            InitializeComponent();
            // Collapsed rather than Hidden, so the status bar takes up no layout space.
            view.ucStatusBar.sb.Visibility = Visibility.Collapsed;           
        }

        public void FocusFirstControl()
        {
            view.FocusFirstControl();
        }

        public void ShowTopMost()
        {
            Topmost = true;
            Show();
        }      

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        bool IBooksFormatConverterView.IsActive
        {
            get { return Visibility == Visibility.Visible; }
        }

        bool IBooksFormatConverterView.Topmost 
        { 
            get { return Topmost; }
            set {  Topmost = value; }
        }

        void IWindow.Close()
        {          
            Close();        
        }
    }
}
