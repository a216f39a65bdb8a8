using System;
using System.Windows.Data;
using System.Globalization;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  public class SizeConverter : IValueConverter
{
    #region IValueConverter Members

    /// <summary>
   /// Converts a value.
   /// </summary>
   /// <param name="value">The value produced by the binding source.</param>
   /// <param name="targetType">The type of the binding target property.</param>
   /// <param name="parameter">The converter parameter to use.</param>
   /// <param name="culture">The culture to use in the converter.</param>
   /// <returns>
   /// A converted value. If the method returns null, the valid null value is used.
   /// </returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture)
  {
    // The value must be a boxed decimal; a long or int throws.
    decimal input = (decimal)value;

    // Below 1024 the size is shown in whole bytes.
    if (input < 1024) return input.ToString("N0") + " بایت";
    // Example: 1536 gives 1.50 kilobytes, formatted with the current culture.
    if (input < 1048576) return (input / 1024).ToString("N2") + " کیلوبایت";

    // At 1048576 and above the size is shown in megabytes.
    return (input / 1048576).ToString("N2") + " مگابایت";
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
