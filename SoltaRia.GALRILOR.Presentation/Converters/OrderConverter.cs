using System;
using System.Globalization;
using System.Windows.Data;
using SoltaRia.GALRILOR.Domain;
using System.Collections.Generic;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  public class OrderConverter : IValueConverter
{
   public object Convert(object value, Type targetType, object parameter,  CultureInfo cultureInfo)
  {
    // Joins up to three titles, adding an ellipsis when there are more.
    List<Book> result = (List<Book>)value;
    if (result == null || result.Count == 0) return null;
    string str = "";
    var enumerator = result.GetEnumerator();
    int i = 0;
    while (enumerator.MoveNext())
    {
      i++;
      Book book = enumerator.Current;
      if (i == 1)
        str = book.Title;
      else
      {
        // Each later title is put in front, so the order comes out reversed, with a separator
        // between each title and the one after it.
        str = book.Title + "،" + str;
      }
      if (i == 3) break;
    }
    // Example: four books give the three first titles with a leading separator and "...".
    if (result.Count > 3)
      str = "،" + " " + str + "..." ;
    str = str + " ";
    return str;
  }

 public object ConvertBack(object value, Type targetType, object parameter,  CultureInfo cultureInfo) => null;
}
}
