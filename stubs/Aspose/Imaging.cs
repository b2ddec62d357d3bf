// Stand-in for Aspose.Imaging (not served): loading, resizing and saving a raster image, handing on to System.Drawing.
using System;
using System.Drawing.Drawing2D;
using System.IO;

namespace Aspose.Imaging
{
    /// <summary>
    /// Only two resize kinds here; Aspose.Imaging's ResizeType also has others, such as bilinear
    /// resampling.
    /// </summary>
    public enum ResizeType { NearestNeighbourResample, Bicubic }

    public class Image : IDisposable
    {
        private System.Drawing.Bitmap _bitmap;
        private readonly System.Drawing.Imaging.ImageFormat _format;

        private Image(System.Drawing.Bitmap bitmap, System.Drawing.Imaging.ImageFormat format)
        {
            _bitmap = bitmap;
            _format = format;
        }

        public static Image Load(Stream stream)
        {
            using (var source = System.Drawing.Image.FromStream(stream))
                return new Image(new System.Drawing.Bitmap(source), source.RawFormat);
        }

        public void Resize(int newWidth, int newHeight, ResizeType resizeType)
        {
            var resized = new System.Drawing.Bitmap(newWidth, newHeight);
            using (var graphics = System.Drawing.Graphics.FromImage(resized))
            {
                graphics.InterpolationMode = resizeType == ResizeType.Bicubic ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
                graphics.DrawImage(_bitmap, 0, 0, newWidth, newHeight);
            }
            _bitmap.Dispose();
            _bitmap = resized;
        }

        /// <summary>Saves in the format the image was loaded from.</summary>
        public void Save(Stream stream) => _bitmap.Save(stream, _format);

        public void Dispose() => _bitmap.Dispose();
    }
}
