using System.Windows.Input;
using System.Windows.Threading;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// The busy indicator of the list windows while they read the library: the wait cursor, from
    /// Show to Close.
    /// </summary>
    public class Load
    {
        public void Show()
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        /// <summary>
        /// Lets the cursor change show before the work starts.
        /// </summary>
        public void Refresh()
        {
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Render, new System.Action(() => { }));
        }

        public void Close()
        {
            Mouse.OverrideCursor = null;
        }
    }
}
