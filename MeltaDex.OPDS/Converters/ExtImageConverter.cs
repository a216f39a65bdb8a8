/*
 * WPF value converter that passes a bound value's string form to FileHelper.GetImageByExtension
 * and returns the image it gives; a null value yields null.
 */
#region Usings

using MeltaDex.Helper;
using System;
using System.Globalization;
using System.Windows.Data;

#endregion Usings

namespace MeltaDex.OPDS.Converters
{
    public class ExtImageConverter : IValueConverter
    {
        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            return FileHelper.GetImageByExtension(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way conversion works, so a TwoWay binding on this converter throws here.
            throw new NotSupportedException("This converter is for grouping only.");
        }

        #endregion Public Methods
    }
}
