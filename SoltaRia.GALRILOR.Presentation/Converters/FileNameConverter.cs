using System;
using System.Globalization;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
  /// Shows a file path as its bare name, for example "C:\\a\\b.pdf" gives "b".
  /// </summary>
  public class FileNameConverter : IValueConverter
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
    // A null path returns null rather than throwing.
    return System.IO.Path.GetFileNameWithoutExtension((string)value);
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
