using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.IO;
using SoltaRia.GALRILOR.Applications;
using System.Windows.Media.Imaging;
using SoltaRia.GALRILOR.Domain;
using System.Windows.Media;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
 /// Gets The Icon of a File
 /// </summary>
 public class FileIconConverter : IValueConverter
{
    #region IValueConverter Members

    /// <summary>
   /// Gets The Icon of a File
   /// </summary>
   /// <param name="value">The value.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="cultureInfo">The culture info.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo cultureInfo)
  {
    // The value must be a Book; any other type throws on this cast.
    Book book = (Book)value;
    if (book == null) return null;
    // The check uses the location code joined under the book folder, not the default file's
    // own name; the location is a folder.
    string fileName = MyFileManagement.BookPath + "\\" + book.Location.Code;
    if (Directory.Exists(fileName) || File.Exists(fileName))
    {
      // With no default file, the first file is used.
      var handle = NativeMethods.GetIconHandle("C://"+(book.BookFiles.Find(m=>m.IsDefualt==true) ?? book.BookFiles[0]).FileName);
      System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(handle);
      System.Drawing.Bitmap bitmap = icon.ToBitmap();
      // GetHbitmap creates a GDI bitmap handle that is passed on to WPF below.
      IntPtr handlBmo = bitmap.GetHbitmap();

      // view icon image
      BitmapSource bitmapFrameImage = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(handlBmo, IntPtr.Zero,
                          Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

      // WPF holds its own copy: the GDI bitmap, the temporary bitmap and the icon are released.
      NativeMethods.DeleteObject(handlBmo);
      bitmap.Dispose();
      NativeMethods.DestroyIcon(handle);


      // set result
      return bitmapFrameImage;
    }
    return null;
  }

  /// <summary>
 /// Converts a value.
 /// </summary>
 /// <param name="value">The value that is produced by the binding target.</param>
 /// <param name="targetType">The type to convert to.</param>
 /// <param name="parameter">The converter parameter to use.</param>
 /// <param name="cultureInfo">The culture info.</param>
 /// <returns>
 /// A converted value.If the method returns null, the valid null value is used.
 /// </returns>
 public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo cultureInfo)
  {
    return null;
  }
  #endregion

}
}
