/*
 * Keeps the rich text box showing the RTF description of whichever view model is the data context.
 * When the data context changes, the property-change handler moves from the old model to the new
 * one and the box is redrawn at once. When HtmlContent changes later, the redraw is queued on the
 * dispatcher.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MeltaDex.OPDS.ViewModels;

namespace MeltaDex.OPDS.Views
{
    /// <summary>
    /// An entry's details page. The description arrives as RTF once converted, and is loaded into
    /// the rich text box then.
    /// </summary>
    public partial class AcquisitionView : UserControl
    {
        public AcquisitionView()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                // Unhooking the old model stops a replaced view model from still redrawing this
                // view.
                if (e.OldValue is INotifyPropertyChanged old) old.PropertyChanged -= OnPropertyChanged;
                if (e.NewValue is INotifyPropertyChanged model) model.PropertyChanged += OnPropertyChanged;
                ShowDescription();
            };
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AcquisitionViewModel.HtmlContent))
                Dispatcher.BeginInvoke(new System.Action(ShowDescription));
        }

        private void ShowDescription()
        {
            var rtf = (DataContext as AcquisitionViewModel)?.HtmlContent;
            var range = new TextRange(Description.Document.ContentStart, Description.Document.ContentEnd);
            // A null or empty description clears the box rather than loading an RTF stream.
            if (string.IsNullOrEmpty(rtf))
                range.Text = string.Empty;
            else
                range.Load(new MemoryStream(Encoding.ASCII.GetBytes(rtf)), DataFormats.Rtf);
        }
    }
}
