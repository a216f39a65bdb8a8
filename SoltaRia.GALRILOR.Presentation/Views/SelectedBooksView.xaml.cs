/*
 * Exports the selected-books panel to MEF as ISelectedBooksView; unlike the dialog windows, it
 * sets no creation policy, so importers decide whether instances are shared.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

using SoltaRia.GALRILOR.Applications.Views;
using System.Windows;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Presentation.Properties;
using Microsoft.Win32;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [Export(typeof(ISelectedBooksView))]
    public partial class SelectedBooksView : UserControl, ISelectedBooksView
    {
        public SelectedBooksView()
        {
            // Loads the XAML-defined content.
            InitializeComponent();                             
        }       
    }
}
