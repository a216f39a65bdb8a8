using System.ComponentModel;
using System.Security.Permissions;
using System.Linq.Expressions;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox
{
    /// <summary>
    /// Provides basic property changed notifications.
    /// </summary>
    public abstract class ObservableBase : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (null != handler)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public static class ObservableBaseEx
    {
    }
}
