/*
 * Shows only the first character of a bound value's text, as a char rather than a string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  public class FirstLetterConverter : IValueConverter
{
    #region IValueConverter Members

   /// <summary>
   /// A null value or an empty string throws here.
   /// </summary>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture) => value.ToString()[0];

   public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo culture) => null;

    #endregion
}
}
