using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  public class OrderImageConverter : IValueConverter
{
    #region IValueConverter Members

    /// <summary>
   /// Converts a value.
   /// </summary>
   /// <param name="value">The value produced by the binding source.</param>
   /// <param name="targetType">Type of the target.</param>
   /// <param name="parameter">The parameter.</param>
   /// <param name="cultureInfo">The culture info.</param>
   /// <returns></returns>
   public object Convert(object value, Type targetType, object parameter,  CultureInfo cultureInfo)
  {
    // A null direction shows no arrow.
    if (value == null) return null;
    // Any value that is not a ListSortDirection throws on this cast.
    if ((ListSortDirection)value == ListSortDirection.Ascending)
    {
      // Ascending shows the up arrow; every other direction shows the down arrow.
      return DefaultImages.UpImage;
    }
    else
    {
      return DefaultImages.DownImage;
    }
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
