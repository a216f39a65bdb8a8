using System;
using System.Globalization;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
 /// Converts a file extension to an icon path.
 /// </summary>
 public class ExtensionConverter : IValueConverter
  {
    /// <summary>
   /// Converts a file extension to an icon path.
   /// </summary>
   /// <param name="value">The value.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="culture">The culture.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture)
    {
      // A null extension gives null, so the binding falls back to its own default.
      if (value == null) return null;
      // Matching is case-insensitive, so ".PDF" and ".pdf" give the same icon.
      switch (value.ToString().ToLower())
      {
        case ".pdf":
          return "icons/PDF-72.cur";
        case ".jpg":
          // The converter parameter is taken as a folder prefix; for example "icons/" gives
          // "icons/Image-16.PNG".
          return "" + parameter + "Image-16.PNG";
        case ".doc":
          return "" + parameter + "doc-16.png";
        case ".txt":
          return "" + parameter + "txt-16.png";
        // Any extension not listed shares the text-file icon.
        default:
          return "" + parameter + "txt-16.png";
      }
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
  }
}
