using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
  /// Always returns null, whether the value is null or not.
  /// </summary>
  public class Spine23DBookConverter : IValueConverter
{
    #region IValueConverter Members

    /// <summary>
   /// Converts a value.
   /// </summary>
   /// <param name="value">The value.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="culture">The culture.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture)
  {
    // Both paths give null, so the target always receives its null value.
    if (value == null) return null;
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
 public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo culture)
  {
    return null;
  }

  #endregion
}
}
