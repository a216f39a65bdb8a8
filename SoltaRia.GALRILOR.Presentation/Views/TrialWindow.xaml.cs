/*
 * A WPF window exported through MEF as a non-shared ITrialView, shown modally over an owner window
 * with focus on the buy button. Clicking that button passes the address in TrialViewModel.URL to
 * the operating system shell, which opens it with the default handler, such as a browser for a web
 * address.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel.Composition;
using System.Diagnostics;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.ViewModels;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ITrialView))]
    public partial class TrialWindow : Window, ITrialView
    {
        public TrialWindow()
        {
            InitializeComponent();
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            Process proc = new Process();            
            // No Exited event is handled, so the process is started and then left to run on its
            // own.
            proc.EnableRaisingEvents = false;            
            proc.StartInfo.FileName = TrialViewModel.URL;
            // A web address is opened by the shell.
            proc.StartInfo.UseShellExecute = true;
            proc.Start();
        }

        public void FocusFirstControl()
        {
            btnBuy.Focus();
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();  
        }


        void IWindow.Close()
        {           
            Close();
        }
    }
}
