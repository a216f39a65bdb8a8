/*
 * Turns a byte array holding encoded image data into a BitmapImage for an ImageSource binding. It
 * only works one way.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.IO;

namespace SoltaRia.GALRILOR.Presentation.Converters
{
    public class ByteImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Only an exact ImageSource target is served, so a target typed as a subclass also
            // gets null.
            if ((targetType != typeof(System.Windows.Media.ImageSource))
                || (value == null))
                return null;

            // Any non-null value that is not a byte array throws on this cast.
            Byte[] binaryValue = (Byte[])value;

            MemoryStream stream = new MemoryStream(binaryValue);
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();

            return image;
        }

        public object ConvertBack(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            throw new NotSupportedException();
        }
    }

}
