/*
 * Shows a stripe image for a BookControl marked as new. Otherwise it gives false.
 */
using System;
using System.Windows.Data;
using System.Windows;
using SoltaRia.GALRILOR.Presentation.Views;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class IsNewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            var bookControl = value as BookControl;
            if (bookControl != null)
            {
                // The image comes from ResourceWrapper under the key "AppStripe" with a pack path.
                // A non-new or non-BookControl value gets the bool false, not an image.
                if (bookControl.IsNew)
                    return ResourceWrapper.GetResourceBitmap("AppStripe", @"/SoltaRia.GALRILOR.Presentation;Component/Resources/AppStripe.png");
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Value must be a bool; true maps to Visible and false to Hidden.
        /// </summary>
        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            bool bValue = (bool)value;
            return (bValue) ? Visibility.Visible :
              Visibility.Hidden;
        }
    }
}
