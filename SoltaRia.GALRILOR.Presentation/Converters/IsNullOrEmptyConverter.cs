/*
 * Tells whether a bound string is null or empty, as a boolean for one-way bindings; converting
 * back yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
 public class IsNullOrEmptyConverter : IValueConverter
{
    #region IValueConverter Members

   public object Convert(object value, Type targetType, object parameter,  CultureInfo cultureInfo)
  {
    if (targetType != typeof(bool))
      throw new ArgumentException("The target must be a boolean", "targetType");

    // Null passes the cast, but a non-string value throws.
    return string.IsNullOrEmpty((string)value);
  }

 public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo cultureInfo) => null;

    #endregion
}
}
