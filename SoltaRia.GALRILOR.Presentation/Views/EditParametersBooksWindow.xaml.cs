using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;
using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for EditParametersBooksWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IEditBooksParametersView))]
    public partial class EditParametersBooksWindow : IEditBooksParametersView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditParametersBooksWindow"/> class.
        /// </summary>
        public EditParametersBooksWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Focuses the first control.
        /// </summary>
        public void FocusFirstControl()
        {
        }

        /// <summary>
        /// Theme components are applied after the owner is set and before the modal loop starts.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as System.Windows.Window;
            ThemeHelper.SelectComponents(this);
            ShowDialog();
        }

        void IEditBooksParametersView.Close()
        {
            Close();
        }

        /// <summary>
        /// The WPF DataContext that the XAML bindings use.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
