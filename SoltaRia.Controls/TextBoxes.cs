using System;
using System.Linq;
using System.Windows.Controls;

namespace SoltaRia.Controls
{
    /// <summary>
    /// The text box of the program's forms.
    /// </summary>
    public class ATextBox : TextBox
    {
    }

    /// <summary>
    /// A text box that takes numbers only. The validation errors of its Text binding are handed
    /// on through ErrorChanged.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            PreviewTextInput += (sender, e) => e.Handled = !e.Text.All(c => char.IsDigit(c) || c == '.' || c == ',' || c == '-');
            AddHandler(Validation.ErrorEvent, new EventHandler<ValidationErrorEventArgs>((sender, e) => ErrorChanged?.Invoke(this, e)));
        }

        public event EventHandler<ValidationErrorEventArgs> ErrorChanged;
    }

    /// <summary>
    /// An editable combo box whose text selection can be read and placed, so that a pattern token
    /// can be inserted at the caret.
    /// </summary>
    public class RenameComboBox : ComboBox
    {
        public RenameComboBox()
        {
            IsEditable = true;
        }

        private TextBox EditableTextBox => GetTemplateChild("PART_EditableTextBox") as TextBox;

        public string SelectedText
        {
            get { return EditableTextBox?.SelectedText ?? string.Empty; }
            set { if (EditableTextBox != null) EditableTextBox.SelectedText = value; }
        }

        public int SelectionStart
        {
            get { return EditableTextBox?.SelectionStart ?? 0; }
            set { if (EditableTextBox != null) EditableTextBox.SelectionStart = value; }
        }
    }

    /// <summary>
    /// The radio button of the program's option groups.
    /// </summary>
    public class ExtendedRadioButton : RadioButton
    {
    }

    /// <summary>
    /// The list view of the program's lists.
    /// </summary>
    public class AListView : ListView
    {
        /// <summary>
        /// The property of the items that the list is sorted by.
        /// </summary>
        public string DisplaySortMemberPath { get; set; }
    }

    /// <summary>
    /// The progress bar of the program's long jobs.
    /// </summary>
    public class W8ProgressBar : ProgressBar
    {
    }
}
