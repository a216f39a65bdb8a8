using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;
using System.Xml;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  // This converter class converts a string color value (previously stored by ColorSelector as
  // an extended property of a style or template) back into a solid color brush for a style setter
  public class StringColorConverter : IValueConverter
  {
    #region IValueConverter Members

   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture)
    {
      try
      {
        // The string is parsed as XAML markup into an object.
        return XamlReader.Load(XmlReader.Create(new System.IO.StringReader(((string)value))));
      }
      catch (Exception)
      {
        throw new Exception();
      }
    }

 /// <summary>
 /// Gives the object's ToString, which is not the XAML text that was parsed.
 /// </summary>
 public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo culture) => value.ToString();

    #endregion
  }
}
