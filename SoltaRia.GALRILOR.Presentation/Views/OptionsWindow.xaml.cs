/*
 * An options dialog shown modally over an owner window. Five custom text boxes form a chain: once
 * one holds 20 or more characters, focus jumps to the next, and the last hands focus to the update
 * button. A hyperlink opens the database path typed in the nested prop control through the shell
 * rather than following its own target.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Navigation;
    using Applications;
    using Applications.Services;
    using Applications.ViewModels;
    using Applications.Views;
    using SoltaRia.Controls;

    /// <summary>
    /// Interaction logic for OptionsWindow.xaml
    /// </summary>
    [Export(typeof (IOptionsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class OptionsWindow : Window, IOptionsView
    {
        #region Constructors

        public OptionsWindow()
        {
            this.InitializeComponent();            
        }

        #endregion Constructors

        #region Methods

        public void FocusFirstControl()
        {
   
        }

        public void ShowDialog(object owner)
        {
            this.Owner = (Window) owner;
            this.ShowDialog();
     
        }
        
        private void txtCustom1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The check is >= rather than ==, so pasting text longer than 20 characters also
            // advances; TextChanged also fires when a binding sets the text, so a stored value of
            // 20 or more can move focus without typing.
            if (txtCustom1.Text.Length >= 20)
                txtCustom2.Focus();
        }

        private void txtCustom2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtCustom2.Text.Length >= 20)
                txtCustom3.Focus();
        }

        private void txtCustom3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtCustom3.Text.Length >= 20)
                txtCustom4.Focus();
        }

        private void txtCustom4_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtCustom4.Text.Length >= 20)
                txtCustom5.Focus();
        }

        private void txtCustom5_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The last box in the chain sends focus to the update button instead of another text
            // box.
            if (txtCustom5.Text.Length >= 20)
                btnupdateOptions.Focus();
        }

        /// <summary>
        /// Opens the database folder shown in the properties text box with the shell's default
        /// handler, not the hyperlink's own target.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute must be true for a folder path to open; without it the path is
            // treated as an executable and the start fails, and an empty text box leaves no file
            // name to start.
            Process.Start(new ProcessStartInfo(this.prop.txtPathDataBase.Text) { UseShellExecute = true });
            // Handling the event stops the hyperlink from also navigating to its own NavigateUri.
            e.Handled = true;
        }

        #endregion Methods
    }
}
