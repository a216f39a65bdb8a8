using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
  /// Adds two double heights; both bound values must be boxed doubles or the cast throws.
  /// </summary>
  public class HeightConverter : IMultiValueConverter
{
    #region IMultiValueConverter Members

    /// <summary>
   /// Converts a value.
   /// </summary>
   /// <param name="values">The values produced by the binding source.</param>
   /// <param name="targetType">The type of the binding target property.</param>
   /// <param name="parameter">The converter parameter to use.</param>
   /// <param name="culture">The culture to use in the converter.</param>
   /// <returns>
   /// A converted value. If the method returns null, the valid null value is used.
   /// </returns>
   public object Convert(object[] values, Type targetType, object parameter,  CultureInfo culture)
  {
    // Example: 120.0 and 30.5 give 150.5; an int source value throws rather than widening.
    return (double)values[0] + (double)values[1];
  }

  /// <summary>
 /// Converts a value.
 /// </summary>
 /// <param name="value">The value that is produced by the binding target.</param>
 /// <param name="targetTypes">The array of types to convert to.The array length indicates the number and types of values that are suggested for the method to return.</param>
 /// <param name="parameter">The converter parameter to use.</param>
 /// <param name="culture">The culture to use in the converter.</param>
 /// <returns>
 /// An array of values that have been converted from the target value back to the source values.
 /// </returns>
 public object[] ConvertBack(object value, Type[] targetTypes, object parameter,  CultureInfo culture) => null;

    #endregion
}
}
