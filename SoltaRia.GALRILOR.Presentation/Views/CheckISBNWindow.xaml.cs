/*
 * Code-behind for a dialog that MEF exports as ICheckISBNView, with a new window created for each
 * import. The caller passes in the view model through IView.DataContext and opens the window with
 * ShowDialog(owner). Pressing the left mouse button on the window drags it.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Domain.Common;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for CheckISBNWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ICheckISBNView))]
    public partial class CheckISBNWindow : ICheckISBNView
    {
        private readonly CheckISBNViewModel viewModel;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckISBNWindow"/> class.
        /// </summary>
        public CheckISBNWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Focuses the first control.
        /// </summary>
        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
            // An owner that is not a Window becomes null, so the dialog is not tied to any window.
            Owner = owner as System.Windows.Window;
            // The theme is applied before showing, so the window appears with it. The ShowDialog
            // call then blocks until the window closes.
            ThemeHelper.SelectComponents(this);
            ShowDialog();
        }

        void CheckISBNWindow_OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is down, so other buttons are ignored.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();
        }

        void ICheckISBNView.Close()
        {
            Close();
        }

        /// <summary>
        /// The WPF DataContext used by bindings.
        /// </summary>
        object IView.DataContext { get { return DataContext; } set { DataContext = value; } }
    }
}
