/*
 * A WPF window exported through MEF as a non-shared IFB2PropertiesView, so each import gets a new
 * instance. Its content and bindings are defined in the XAML. It can only be shown modally, and
 * the owner passed in must be a Window or the cast throws.
 */
using SoltaRia.GALRILOR;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Presentation.Properties;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Domain;
using System.ComponentModel.Composition;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Логика взаимодействия для FB2PropertiesWindow.xaml
    /// </summary>
    [Export(typeof(IFB2PropertiesView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FB2PropertiesWindow : Window, IFB2PropertiesView
    {
        public FB2PropertiesWindow()
        {
            InitializeComponent();
        }

        public void FocusFirstControl()
        {
           
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            // ShowDialog blocks until the window closes, so the caller resumes only after that.
            ShowDialog();

        }
       
        void IFB2PropertiesView.Close()
        {
            Close();
        }
     
    }
}
