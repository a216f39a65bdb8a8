using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    /// <summary>
    /// The search box of the panes and lists: its text filters the list beside it.
    /// </summary>
    public class SearchTextBox : TextBox
    {
        public TextBox txtMain => this;

        public string SearchTextContent
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// True while the user types in it, so that text set from code is told apart.
        /// </summary>
        public bool HasFocus => IsKeyboardFocusWithin;

        /// <summary>
        /// Shows the text of the source the box is bound to again.
        /// </summary>
        public void Refresh()
        {
            GetBindingExpression(TextProperty)?.UpdateTarget();
        }
    }
}
