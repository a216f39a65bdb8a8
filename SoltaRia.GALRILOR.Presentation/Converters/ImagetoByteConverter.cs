using System;
using System.Globalization;
using System.Windows.Data;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
  /// Unboxes and returns the Guid; a value that is not a Guid throws.
  /// </summary>
  public class ImagetoByteConverter : IValueConverter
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
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture) =>
        (Guid)value;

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
