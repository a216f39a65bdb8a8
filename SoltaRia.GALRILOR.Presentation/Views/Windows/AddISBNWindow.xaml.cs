/*
 * Exports a modal window to MEF under IAddISBNView, with a new instance for each import. A caller
 * gives it a view model through IView.DataContext, shows it with ShowDialog(owner), and ends it
 * with IAddISBNView.Close, which forwards to Window.Close.
 */
using SoltaRia.GALRILOR.Applications.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation.Views.Windows
{
    /// <summary>
    /// Interaction logic for AddISBNWindow.xaml
    /// </summary>
    [Export(typeof(IAddISBNView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AddISBNWindow : Window, IAddISBNView
    {
        private readonly Lazy<AddISBNViewModel> viewModel;

        public AddISBNWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only Focus the first control since the binding will be updated only on LostFocus.
        /// </summary>
        public void FocusFirstControl()
        {            
        }

        /// <summary>
        /// With as instead of a cast, any owner that is not a Window, null included, sets Owner to
        /// null, so the dialog opens unowned instead of throwing. The call blocks until the window
        /// closes.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ShowDialog();
        }

        #region IAddISBNView Members

        void IAddISBNView.Close()
        {
            Close();
        }

        #endregion

        /// <summary>
        /// Reads and writes FrameworkElement.DataContext, which the XAML bindings use as their
        /// source.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }


        private AddISBNViewModel GetViewModel()
        {
            
            return null;
        }
    }
}
