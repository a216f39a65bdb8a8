using System.Windows;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  public class ListViewTemplateSelector : DataTemplateSelector
{
    #region DataTemplateSelector Members

    /// <summary>
   /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
   /// </summary>
   /// <param name="item">The data object for which to select the template.</param>
   /// <param name="container">The data-bound object.</param>
   /// <returns>
   /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
   /// </returns>
   public override DataTemplate SelectTemplate(object item, DependencyObject container)
  {
    // A value that is not a Book throws on this cast.
    Book book = (Book)item;
    if (book != null)
    {
      // Only codes 1, 2 and 3 are handled; any other code falls back to the valid template.
      int result = LibraryLogic.AddISBN13(book.ISBN13);
      switch (result)
      {
        case 1:
          return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13IsValidT");
        case 2:
          return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13NotBookT");
        case 3:
          return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13NotValidT");
      }
    }
    return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13IsValidT");
    #endregion
  }
}
}
