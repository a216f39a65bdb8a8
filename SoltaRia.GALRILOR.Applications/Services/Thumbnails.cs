using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The small cover image the book lists show, made from a cover image.
    /// </summary>
    public static class Thumbnails
    {
        public const int DefaultHeight = 200;

        /// <summary>
        /// The image scaled to the height, its proportions kept, as JPEG.
        /// </summary>
        public static byte[] Create(byte[] image, int height)
        {
            using (var input = new MemoryStream(image))
            using (var source = Image.FromStream(input))
            using (var thumb = new Bitmap(source, Math.Max(1, source.Width * height / source.Height), height))
            using (var output = new MemoryStream())
            {
                thumb.Save(output, ImageFormat.Jpeg);
                return output.ToArray();
            }
        }
    }
}
