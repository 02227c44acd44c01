// Stand-in for Silverlight's System.Windows.Media and System.Windows.Media.Imaging: brushes and
// images only hold what they are given (no pixels are drawn). WriteableBitmap.SaveJpeg encodes its
// pixels for real through the served package StbImageWriteSharp.
using System;
using System.IO;

namespace System.Windows.Media
{
    public enum Stretch
    {
        None,
        Fill,
        Uniform,
        UniformToFill
    }

    public class Brush : DependencyObject
    {
        public double Opacity { get; set; } = 1.0;
    }

    public class ImageSource : DependencyObject
    {
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
        public Stretch Stretch { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }
        public int PixelHeight { get; protected set; }
    }

    public class BitmapImage : BitmapSource
    {
        public BitmapImage()
        {
        }

        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }

        public override string ToString()
        {
            return UriSource == null ? string.Empty : UriSource.OriginalString;
        }
    }

    public class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            Pixels = new int[pixelWidth * pixelHeight];
        }

        /// <summary>Premultiplied ARGB, one int a pixel, row by row.</summary>
        public int[] Pixels { get; private set; }
    }

    public static class Extensions
    {
        /// <summary>Encodes the bitmap as JPEG into the stream at the given size and quality.</summary>
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            var rgb = new byte[targetWidth * targetHeight * 3];
            for (int y = 0; y < targetHeight; y++)
            {
                for (int x = 0; x < targetWidth; x++)
                {
                    int sx = x * bitmap.PixelWidth / targetWidth;
                    int sy = y * bitmap.PixelHeight / targetHeight;
                    int argb = bitmap.Pixels[sy * bitmap.PixelWidth + sx];
                    int i = (y * targetWidth + x) * 3;
                    rgb[i] = (byte)(argb >> 16);
                    rgb[i + 1] = (byte)(argb >> 8);
                    rgb[i + 2] = (byte)argb;
                }
            }
            new StbImageWriteSharp.ImageWriter().WriteJpg(rgb, targetWidth, targetHeight, StbImageWriteSharp.ColorComponents.RedGreenBlue, targetStream, quality);
        }
    }
}
