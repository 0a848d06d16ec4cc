using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace DocMaker.Modules.ImageHelper
{
    /// <summary>
    /// Уменьшение и сжатие изображений перед вставкой в документ
    /// </summary>
    public static class ImageCompressor
    {
        /// <summary>
        /// Разрешение, в котором Word переводит пиксели в размер на странице
        /// </summary>
        private const float Dpi = 96;

        /// <summary>
        /// Изменение размера изображения до заданной ширины с сохранением пропорций
        /// </summary>
        /// <param name="image">Исходное изображение</param>
        /// <param name="widthCm">Ширина в сантиметрах при 96 dpi</param>
        public static Image ResizeImage(Image image, double widthCm)
        {
            int width = (int)Math.Round(widthCm / 2.54 * Dpi);
            if (width < 1) width = 1;
            int height = (int)Math.Round((double)image.Height * width / image.Width);
            if (height < 1) height = 1;

            var result = new Bitmap(width, height);
            result.SetResolution(Dpi, Dpi);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }

            return result;
        }

        /// <summary>
        /// Сжатие изображения в JPEG с заданным качеством
        /// </summary>
        /// <param name="image">Исходное изображение</param>
        /// <param name="quality">Качество JPEG от 0 до 100</param>
        public static Image CompressImage(Image image, long quality)
        {
            ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            var parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);

            // Поток не закрываем: изображение читает его, пока существует
            var stream = new MemoryStream();
            image.Save(stream, jpegCodec, parameters);
            stream.Position = 0;
            return Image.FromStream(stream);
        }
    }
}
