/*
 * Turns a whole-number count into a width by multiplying it by Length and adding 58 units of fixed
 * space.
 */
using System;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class LeftMarginMultiplierConverter : IValueConverter
    {
        double _length;

        public double Length
        {
            get { return _length; }
            set { _length = value; }
        }

        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // The value goes through Convert.ToInt32 before the product. For example Length 20 and
            // value 3 give 60 + 58 = 118; an unset Length gives 58.
            double d = _length * System.Convert.ToInt32(value);
            double borderWidth = 10; // here is space reserved for vertical / horisontal scroller
            double reservedSpace = 48 + borderWidth;

            return d+reservedSpace;
        }

        public object ConvertBack(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
