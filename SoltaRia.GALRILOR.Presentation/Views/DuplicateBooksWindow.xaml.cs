/*
 * A WPF window exported through MEF as a non-shared IDuplicateBooksView, which shows a list
 * modally over an owner window and focuses that list. Its view model is read lazily from
 * DataContext. Closing through the interface clears DataContext first, so bindings detach before
 * the window closes.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Presentation.Properties;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IDuplicateBooksView))]
    public partial class DuplicateBooksWindow : Window, IDuplicateBooksView
    {         
        private readonly Lazy<DuplicateBooksViewModel> viewModel;

        public DuplicateBooksWindow()
        {
            InitializeComponent();
            // DataContext is read and cast only when Value is first used, not during construction;
            // a DataContext of another type makes that cast throw.
            this.viewModel = new Lazy<DuplicateBooksViewModel>(() => (DuplicateBooksViewModel)DataContext);
        }            

        public void FocusFirstControl()
        {
            listview.Focus();
        }

        public void ShowDialog(object owner)
        {
            // The owner must be a Window, or the cast throws InvalidCastException.
            Owner = (Window)owner;
            ShowDialog();  
        }

        void IDuplicateBooksView.Close()
        {           
            DataContext = null;
            Close();
        }
    }
}
