using System;
using System.Globalization;
using System.Windows.Data;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  public class LocationConverter : IValueConverter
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
    // Returns the top-level directory name holding the book's files, with Persian digits.
    Book currentBook = (Book)value;
    if (currentBook == null) return null;
    string locCode =  currentBook.Location.Code;
    Drive drive = null;
    // Null or empty drive results give null.
    DriveCollection driveCollection = MyFileManagement.GetLocation( currentBook.Location);

    if (driveCollection == null || driveCollection.Count == 0) return null;
    for (int i = 0; i <= driveCollection.Count - 1; i++)
    {
      drive = driveCollection[i];
      // Drives without files at this location code are skipped.
      BookFileCollection bookFileCollection = drive.BookFiles.Find(b => b.Location.Code == locCode);
      if (bookFileCollection == null)
        continue;
      if (bookFileCollection.Count == 0) continue;
      BookFile bookFile = bookFileCollection.Find(b => (b.IsDefualt == true));
      if (bookFile == null)
      {
        // With no default file, the first file at the location is used.
        bookFile = bookFileCollection[0];
      }
      if (bookFile == null) continue;
      string loc = bookFile.Location.Name;
      // Removing the code and the backslashes leaves the parent folder name as the starting key.
      loc = loc.Replace(bookFile.Location.Code, "");
      loc = loc.Replace("\\", "");

      string root = loc;
      // Walks up parent directories until none is found or a name points back to itself.
      while (true)
      {
        ILocationDirectory localDirectory = drive.LocationDirectories.Find(d=>d.Location.Code==root);
        if (localDirectory == null) break;
        root = localDirectory.Location.DirectoryName;
        if (loc == root) break;
        loc = root;
      }
      root = MyCommonConverter.ConvertLatinNumbersToPersian(root);
      return root;

    }
    // When no drive holds the book's files, the Book itself is returned unchanged.
    return value;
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
