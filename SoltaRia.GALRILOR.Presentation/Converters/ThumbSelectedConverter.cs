/*
 * Picks a thumbnail resource key from a selection flag and a book id. When selected, any non-null
 * second value gets the selected key. Otherwise the id must match a loaded book to get the medium
 * key. Every other case leaves the property unset.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
 public class ThumbSelectedConverter : IMultiValueConverter
{
    #region IMultiValueConverter Members

   public object Convert(object[] values, Type targetType, object parameter,  CultureInfo cultureInfo)
  {
    if (!(values[0] is bool))
      return DependencyProperty.UnsetValue;

    if ((bool)values[0])
      if (values[1] == null)
        return DependencyProperty.UnsetValue;
      else
        return Properties.Resources.SelectedKey;

    // When not selected, a second value that is not a Guid leaves the property unset.
    if (!(values[1] is System.Guid bookid))
      return DependencyProperty.UnsetValue;
    // Each call searches the whole book list for the matching id.
    Book book = BookEngin.GetAllBooks().Find(b => b.Guid == bookid);
    if (book == null)
      return DependencyProperty.UnsetValue;

    return Properties.Resources.BookMediumKey;
  }

 public object[] ConvertBack(object value, Type[] targetTypes, object parameter,  CultureInfo culture) => null;

    #endregion
}
}
