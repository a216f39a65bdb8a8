using System.Windows.Controls;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation.Views.Controls
{
    /// <summary>
    /// The properties of the library's database shown in the options: the folder it is in.
    /// </summary>
    public class DataBaseProperties : UserControl
    {
        internal readonly TextBox txtPathDataBase = new TextBox { IsReadOnly = true };

        public DataBaseProperties()
        {
            txtPathDataBase.SetBinding(TextBox.TextProperty, new Binding("DataBaseFolder") { Mode = BindingMode.OneWay });
            Content = txtPathDataBase;
        }
    }
}
