using System;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Models;

namespace MeltaDex.OPDS.ViewModels
{
    /// <summary>
    /// One saved catalog, as a list item and in the add and edit dialog; its properties write
    /// straight through to Catalog.
    /// </summary>
    public class CatalogViewModel : Screen
    {
        public CatalogViewModel(OPDSCatalog catalog)
        {
            Catalog = catalog;
        }

        public OPDSCatalog Catalog { get; }

        public string Title
        {
            get => Catalog.Title;
            set
            {
                Catalog.Title = value;
                NotifyOfPropertyChange();
            }
        }

        public string Url
        {
            get => Catalog.Url;
            set
            {
                Catalog.Url = value;
                NotifyOfPropertyChange();
            }
        }

        public string UserName
        {
            get => Catalog.Credential?.UserName;
            set
            {
                SetCredential(value, Password);
                NotifyOfPropertyChange();
            }
        }

        public string Password
        {
            get => Catalog.Credential?.Password;
            set => SetCredential(UserName, value);
        }

        /// <summary>
        /// A catalog without a user name sends no credentials.
        /// </summary>
        private void SetCredential(string userName, string password)
        {
            Catalog.Credential = string.IsNullOrEmpty(userName) ? null : new PasswordCredential(Url, userName, password);
        }

        /// <summary>
        /// True when the dialog was closed with Save.
        /// </summary>
        public bool DialogResult { get; set; }

        /// <summary>
        /// Raised once after the dialog shown by Show has closed.
        /// </summary>
        public event EventHandler ViewClosingFinished;

        public void Open()
        {
            IoC.Get<IEventAggregator>().PublishOnUIThread(new OPDSCatalogMessage(OPDSMessages.OpenCatalog, this));
        }

        public void Edit()
        {
            IoC.Get<IEventAggregator>().PublishOnUIThread(new OPDSCatalogMessage(OPDSMessages.EditCatalog, this));
        }

        public void Remove()
        {
            IoC.Get<IEventAggregator>().PublishOnUIThread(new OPDSCatalogMessage(OPDSMessages.RemoveCatalog, this));
        }

        public void Save()
        {
            DialogResult = true;
            TryCloseAsync(true);
        }

        public void Cancel()
        {
            DialogResult = false;
            TryCloseAsync(false);
        }

        /// <summary>
        /// Shows the dialog window bound to this catalog over the main window and waits until it
        /// closes; the handlers of ViewClosingFinished then run once and are dropped.
        /// </summary>
        public Task Show(object view)
        {
            var window = (Window)view;
            DialogResult = false;
            ViewModelBinder.Bind(this, window, null);
            if (Application.Current?.MainWindow != window)
                window.Owner = Application.Current?.MainWindow;
            window.ShowDialog();

            var handlers = ViewClosingFinished;
            ViewClosingFinished = null;
            handlers?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }
    }
}
