/*
 * Exports a modal text-editing window to MEF under ITextEditorView, creating a new one for each
 * import. A caller sets the view model through IView.DataContext, opens the window with
 * ShowDialog(owner), and can move the caret into the text box with FocusFirstControl.
 */
using SoltaRia.GALRILOR.Applications.Views;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views.Windows
{
    /// <summary>
    /// Interaction logic for TextEditorWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ITextEditorView))]
    public partial class TextEditorWindow : Window, ITextEditorView
    {
        public TextEditorWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only Focus the first control since the binding will be updated only on LostFocus.
        /// </summary>
        public void FocusFirstControl()
        {
            // Focus returns false without throwing when txtText cannot take focus, for example
            // while it is hidden or disabled.
            txtText.Focus();
        }

        /// <summary>
        /// A non-Window owner becomes null through as, so the window opens unowned. The call blocks
        /// until it closes.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ShowDialog();
        }

        #region ITextEditorView Members       
        
        void ITextEditorView.Close()
        {
            Close();
        }

        #endregion

        /// <summary>
        /// Forwards to FrameworkElement.DataContext, the source for txtText's binding.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
