/*
 * Provides a WPF window that MEF exports as IAddExtensionView, with a new instance for each import
 * because the policy is NonShared. The view interface's DataContext and Close map straight onto
 * the window's own members. ShowDialog opens the window modally under the window the caller passes
 * in.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Waf.Applications;
    using NLog;

    using SoltaRia.GALRILOR.Applications.Services;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Domain;
    using SoltaRia.GALRILOR.Applications.Properties;
    using SoltaRia.Controls;

    /// <summary>
    /// Interaction logic for AddExtensionWindow.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IAddExtensionView)),
         System.ComponentModel.Composition.PartCreationPolicy(
             System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class AddExtensionWindow : Window, IAddExtensionView
    {
        public AddExtensionWindow()
        {
            InitializeComponent();
        }

        #region Implementation of IView

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        void IAddExtensionView.Close()
        {
            Close();
        }

        #endregion
        #region IAddExtensionView Members
        /// <summary>
        /// Sets no focus, so the window's default focus behaviour applies.
        /// </summary>
        public void FocusFirstControl()
        {
        }

        #endregion

        /// <summary>
        /// The owner must be a Window, or the cast throws InvalidCastException. A null owner leaves
        /// the dialog unowned.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }
    }
}
