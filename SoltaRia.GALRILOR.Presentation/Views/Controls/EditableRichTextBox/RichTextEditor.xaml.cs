/*
 * Modal editor window, with a new instance for each import, that carries its content in a Text
 * dependency property. On Loaded the formatter writes Text into the rich text box's document. OK
 * reads the document back into Text, sets DialogResult to true and closes. The parameterless
 * constructor binds Text two-way to the DataContext's Text.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox
{
    /// <summary>
    /// Interaction logic for RichTextEditor.xaml
    /// </summary>
    [Export(typeof(Applications.Views.IRichTextEditor))]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class RichTextEditor : Window, Applications.Views.IRichTextEditor
    {
        /// <summary>
        /// The default is an empty string, so the formatter receives no null text when nothing has
        /// been assigned.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
                   DependencyProperty.Register
                                        ("Text",
                                        typeof(string),
                                        typeof(RichTextEditor),
                                        new PropertyMetadata(String.Empty));

        private readonly ITextFormatter formatter = new PlainTextFormatter();

        public RichTextEditor()
        {
            InitializeComponent();
            // A binding with only a path reads from the DataContext, so the text written on OK
            // flows back to the view model's Text.
            SetBinding(TextProperty, new Binding("Text") { Mode = BindingMode.TwoWay });
        }

        /// <summary>
        /// Sets Text as a local value with no binding, so the caller reads the edited result from
        /// the Text property after the dialog closes.
        /// </summary>
        public RichTextEditor(string rtftext)
        {
            InitializeComponent();
            Text = rtftext;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Text is read before DialogResult is set, because setting DialogResult on a dialog
            // closes it.
            Text = formatter.GetText(rtbText.Document);
            DialogResult = true;
            Close();
        }

        private void RichTextEditor_Loaded(object sender, RoutedEventArgs e)
        {
            formatter.SetText(rtbText.Document, Text);
        }

        public void FocusFirstControl()
        {
            FocusManager.SetFocusedElement(this, btnOK);
        }

        /// <summary>
        /// The owner must be a Window or the cast throws; it is assigned before ShowDialog, which
        /// blocks until the window closes.
        /// </summary>
        public void ShowDialog(object owner)
        { this.Owner = (Window) owner;
            this.ShowDialog();
        }

        void Applications.Views.IRichTextEditor.Close()
        {
            Close();
        }

        bool? Applications.Views.IRichTextEditor.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
        }

        object System.Waf.Applications.IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
