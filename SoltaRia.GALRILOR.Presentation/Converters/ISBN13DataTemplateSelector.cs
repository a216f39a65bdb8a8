using System.Windows;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
  public class ISBN13DataTemplateSelector : DataTemplateSelector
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
      // The code returned by AddISBN13 picks the template; 1 to 4 each get their own.
      int result = LibraryLogic.AddISBN13(book.ISBN13);
      switch (result)
      {
        case 1:
          // Identifiers of 13 characters get the valid template; ones of 10 characters get the
          // separate valid template.
          if (book.Identifier.Length == 11111111 || book.Identifier.Length == 13)
            return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13IsValidT");
          else if (book.Identifier.Length==10)
            return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13IsValidT10");
          else
            return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13IsValidT");
        case 2:
          return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13NotBookT");
        case 3:
          return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13NotValidT");
        case 4:
          return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13NotEmptyT");
        default:
          // Any other result and a null book fall back to the valid template.
          return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13IsValidT");
      }
    }
    return (DataTemplate)((FrameworkElement)container).FindResource("ISBN13IsValidT");

    #endregion
  }
}
}
