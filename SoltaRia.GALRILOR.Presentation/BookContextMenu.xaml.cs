namespace SoltaRia.GALRILOR.Presentation
{
    using System.Windows.Controls;

    /// <summary>
    /// BookContextMenu UI elements logik för interaktion
    /// </summary>
    public partial class BookContextMenu : ContextMenu
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BookContextMenu" /> class.
        /// </summary>
        public BookContextMenu()
        {
            // InitializeComponent loads the XAML, which names this menu "ContextMenu"; members
            // defined there are unavailable before this call.
            this.InitializeComponent();
        }
    }
}
