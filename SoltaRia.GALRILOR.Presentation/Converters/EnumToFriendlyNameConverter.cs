using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;



namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
 /// Converts an Enum value into a friendly name, using its <see cref="System.ComponentModel.DescriptionAttribute"/>.
 /// </summary>
 [ValueConversion(typeof(object), typeof(string))]
  public class EnumToFriendlyNameConverter : IValueConverter 
  {
    #region IValueConverter Members

    /// <summary>
   /// Converts an Enum value into a friendly name, using its <see cref="System.ComponentModel.DescriptionAttribute"/>.
   /// </summary>
   /// <param name="value">The value.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="culture">The culture.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture)
    {
      // A flags enum skips the name lookup and is shown as its underlying integer.
      Type type = value.GetType();
      if (type.GetCustomAttributes(typeof(FlagsAttribute), false).Length != 0)
      {
        return (int)value;
      }
      // Each public static field of an enum is one named member, so scanning them finds the member
      // that equals the value.
      FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
      foreach (FieldInfo info in fields)
      {
        if (info.GetValue(null).Equals(value))
        {
          string displayLabel = info.Name.ToString();
          // The member name is the fallback label; only the first Description attribute replaces
          // it.
          if (info.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false) is System.ComponentModel.DescriptionAttribute[] attribs)
          {
            if (attribs.Length > 0)
            {
              displayLabel = attribs[0].Description.ToString();
            }
          }
          return displayLabel;
        }
      }
      // A value that matches no named member, such as a cast integer, yields null.
      return null;
    }

    /// <summary>
   /// Converts a value.
   /// </summary>
   /// <param name="value">The value that is produced by the binding target.</param>
   /// <param name="targetType">The type to convert to.</param>
   /// <param name="parameter">The converter parameter to use.</param>
   /// <param name="culture">The culture to use in the converter.</param>
   /// <returns>
   /// A converted value.If the method returns null, the valid null value is used.
   /// </returns>
   public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo culture) => null;

    #endregion
  }
}
