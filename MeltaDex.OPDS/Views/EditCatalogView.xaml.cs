using System.Windows;
using MeltaDex.OPDS.ViewModels;

namespace MeltaDex.OPDS.Views
{
    /// <summary>
    /// Dialog to add or edit a catalog. A password box cannot be bound, so its text is passed on here.
    /// </summary>
    public partial class EditCatalogView : Window
    {
        public EditCatalogView()
        {
            InitializeComponent();
            DataContextChanged += (s, e) => PasswordBox.Password = (DataContext as CatalogViewModel)?.Password ?? string.Empty;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is CatalogViewModel catalog)
                catalog.Password = PasswordBox.Password;
        }
    }
}
