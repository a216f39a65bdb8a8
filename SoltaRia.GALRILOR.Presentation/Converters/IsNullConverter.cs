/*
 * Turns a bound value into a boolean for one-way bindings: true when a value is present, false for
 * null.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  public class IsNullConverter : IValueConverter
{
    #region IValueConverter Members

   public object Convert(object value, Type targetType, object parameter,  CultureInfo cultureInfo)
  {
    // Any target type other than bool throws, so the binding must target a bool property.
    if (targetType != typeof(bool))
      throw new ArgumentException("The target must be a boolean", "targetType");
    if (value == null)
      return false;
    return true;
  }

 public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo cultureInfo) => null;

    #endregion
}
}
