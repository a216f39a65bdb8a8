using System;
using System.Globalization;
using System.Windows.Data;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Domain;
using System.IO;
using System.Windows.Media.Imaging;
using SoltaRia.GALRILOR.Resources;
using SoltaRia.Core;
using System.Dynamic;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  /// <summary>
  /// Looks up a book by Guid and returns its cover image, falling back to default images when none
  /// can be loaded.
  /// </summary>
  public class FrontByteConverter : IValueConverter
{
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
    Guid guid = (Guid)value;
    // Every conversion searches the full book list for the Guid.
    Book book = BookEngin.GetAllBooks().Find(b => b.Guid == guid);
    if (book == null) return null;
    if (book.BookFiles == null) return DefaultImages.DefaultBookImageBitMap;

    // Fallback order: default file, then a .jpg, then a .jpeg, then a .pdf.
    BookFile bookPhoto=  book.BookFiles.Find(m => m.IsDefualt == true);
    
    if (bookPhoto == null)
    {
      bookPhoto = book.BookFiles.Find(m => m.Extention == ".jpg");
      if (bookPhoto == null)
      {
        bookPhoto = book.BookFiles.Find(m => m.Extention == ".jpg");
        if (bookPhoto == null)
        {
          bookPhoto = book.BookFiles.Find(m => m.Extention == ".jpeg");
          if (bookPhoto == null)
          {
            bookPhoto = book.BookFiles.Find(m => m.Extention == ".pdf");
            // A book with files but no image or PDF gets no cover at all.
            if (bookPhoto == null)
              return null;
            else
              return DefaultImages.ConvertToImageBitmap(false, book);
          }
          else
            bookPhoto.IsDefualt=true;
        }
        else
          bookPhoto.IsDefualt = true;
      }
      else
        bookPhoto.IsDefualt = true;
    }

    if (bookPhoto.Extention == ".jpg" || bookPhoto.Extention == ".jpeg")
    {
      
      // The path is built from the database book folder, the location code and the file name.
      string fileName = Path.Combine(GlobalVariables.BookPath_DataBase, book.Location.Code, bookPhoto.FileName);
      if (!File.Exists(fileName))
          return DefaultImages.DefaultBookImageBitMap;
      
      BitmapImage image = new BitmapImage();
      int indexer = 0;
      bool done = false;
      while (!done)
      {
        try
        {
          image.BeginInit();
          // OnLoad reads the whole file now, so the file is not left locked after loading.
          image.CacheOption = BitmapCacheOption.OnLoad;
          image.UriSource = new Uri(fileName, UriKind.Absolute);
          // Decoding to 225 pixels wide keeps memory low for thumbnails; the height keeps its
          // aspect ratio.
          image.DecodePixelWidth = 225;
          image.EndInit();
          done = true;
        }
        catch (Exception ex)
        {
          done = false;
          indexer++;
          // The load is tried three times in total before the default image is returned.
          if (indexer > 2)
            return DefaultImages.DefaultBookImageBitMap;
        }
      }
      // A frozen image can be shared across threads and is read-only.
      image.Freeze();
      return image;
    }
    else if (bookPhoto.Extention == ".pdf")
    {
      return DefaultImages.ConvertToImageBitmap(false, book);
    }
    else if (bookPhoto != null && bookPhoto.Front != null)
      return bookPhoto.Front;
    else
      return DefaultImages.ConvertToImageBitmap(false, book);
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
}
}
