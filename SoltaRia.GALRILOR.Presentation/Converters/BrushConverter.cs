/*
 * Gives a lighter copy of a solid brush by moving each colour channel 70% of the way toward 255
 * while keeping alpha.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class BrushConverter:System.Windows.Data.IValueConverter
    {

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Value must be a SolidColorBrush; other brush types and null throw here.
            SolidColorBrush brush2 = (SolidColorBrush)value;
            Color clr2 = brush2.Color;
            Color clr = new Color();
            byte a, rval, gval, bval;

            double factor = 0.7;

            a = clr2.A;
            // The result never exceeds 255. For example R = 100 gives 100 + 155 × 0.7 = 208.5,
            // which Convert.ToByte rounds half to even to 208.
            rval = System.Convert.ToByte(clr2.R + (255 - clr2.R) * factor);
            gval = System.Convert.ToByte(clr2.G + (255 - clr2.G) * factor);
            bval = System.Convert.ToByte(clr2.B + (255 - clr2.B) * factor);

            clr = Color.FromArgb(a, rval, gval, bval);

            return new SolidColorBrush(clr);
          
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
        
    }
}
