using System;
using System.Globalization;
using System.Windows.Data;
using System.IO;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
 /// Convert a Location Path to ::Exists
 /// </summary>
 public class FileLocationNotExistConverter : IValueConverter
  {
    #region IValueConverter Members

    /// <summary>
   /// Convert a Location Path to ::Exists
   /// </summary>
   /// <param name="value">The value.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="culture">The culture.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture)
      {
        // The value must be a string path; a null path throws in the DirectoryInfo constructor.
        DirectoryInfo info = new DirectoryInfo((string)value);
        // The result is inverted: true means the folder is missing, for showing a warning.
        if (info.Exists)
          return false;
        return true;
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
