using System;
using System.Globalization;
using System.Windows.Data;
using System.IO;
using System.Windows.Media.Imaging;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
 /// Converts extention of file give a Image
 /// </summary>
 public class ExtImageConverter : IValueConverter
{
    /// <summary>
   /// Converts extention of file give a Image
   /// </summary>
   /// <param name="value">The value.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="culture">The culture.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo culture)
  {
    // A null value throws here; the value is expected to be a full file path.
    string fileName = value.ToString();
    // A path that does not exist on disk gets the text-file icon, whatever its extension.
    if (File.Exists(fileName))
    {
      // The extension is compared in lower case, so ".PDF" gets the PDF icon too.
      string exStr = Path.GetExtension(fileName).ToLowerInvariant();
      if (exStr.Equals(".pdf"))
        return new BitmapImage(new Uri(@"..\"+parameter.ToString() + "PDF-72.png",UriKind.RelativeOrAbsolute));
      else if (exStr.Equals(".jpg"))
        return new BitmapImage(new Uri(@"..\" + parameter.ToString() + "Image-16.PNG", UriKind.RelativeOrAbsolute));
      else if (exStr.Equals(".doc"))
        return new BitmapImage(new Uri(@"..\" + parameter.ToString() + "doc-16.png", UriKind.RelativeOrAbsolute));
      else if (exStr.Equals(".txt"))
        return new BitmapImage(new Uri(@"..\" + parameter.ToString() + "txt-16.png", UriKind.RelativeOrAbsolute));
      else
        return new BitmapImage(new Uri(@"..\" + parameter.ToString() + "txt-16.png", UriKind.RelativeOrAbsolute));
    }
    else
      return new BitmapImage(new Uri(@"..\" + parameter.ToString() + "txt-16.png", UriKind.RelativeOrAbsolute));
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
