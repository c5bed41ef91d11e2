/*
 * Re-encodes image bytes with SkiaSharp. Resize decodes the bytes, shrinks the image to a width
 * cap while keeping its aspect ratio, and encodes it in the requested format and quality.
 * MediumQuality and LowQuality are fixed presets over Resize, and GetFormatFromExtension supplies
 * the format from a file extension.
 */
using PrilaDex.WebAPI.Base.Exceptions;
using SkiaSharp;
using System;
using System.IO;

namespace PrilaDex.WebAPI.Base.Helpers
{
    public static class Image
    {
        public static byte[] Resize(
            byte[] fileContents, 
            SKEncodedImageFormat format, 
            int targetWidth, 
            SKFilterQuality filterQuality, 
            int quality)
        {
            using (var ms = new MemoryStream(fileContents))
            using (var origBitmap = SKBitmap.Decode(ms))
            {
                var newHeight = origBitmap.Height;
                var newWidth = origBitmap.Width;
                // Images no wider than targetWidth keep their size and are only re-encoded;
                // nothing is enlarged.
                if (newWidth > targetWidth)
                {
                    // Decimal math keeps the ratio: 1920x1080 with target 640 gives 640/1920 ×
                    // 1080 ≈ 360, and Convert.ToInt32 rounds that to the nearest integer.
                    newHeight = Convert.ToInt32((Convert.ToDecimal(targetWidth) / Convert.ToDecimal(newWidth)) * Convert.ToDecimal(newHeight));
                    newWidth = targetWidth;
                }

                using (var imageResized = origBitmap.Resize(new SKImageInfo(newWidth, newHeight), filterQuality))
                using (var image = SKImage.FromBitmap(imageResized))
                using (var data = image.Encode(format, quality))
                {
                    return data.ToArray();
                }
            }
        }

        public static byte[] MediumQuality(byte[] fileContents, SKEncodedImageFormat format)
        {
            return Resize(fileContents, format, 640, SKFilterQuality.Medium, 100);
        }

        public static byte[] LowQuality(byte[] fileContents, SKEncodedImageFormat format)
        {
            return Resize(fileContents, format, 480, SKFilterQuality.Low, 35);
        }

        public static SKEncodedImageFormat GetFormatFromExtension(string fileExtension)
        {
            // All dots are stripped before uppercasing, so .jpg and jpg both give JPG; a null
            // extension becomes the placeholder text and falls to the throwing default.
            string outFormat = fileExtension?.Replace(".", string.Empty)?.ToUpperInvariant() ?? "<nieokreślony>";
            switch (outFormat)
            {
                case "JPG":
                case "JPEG":
                    return SKEncodedImageFormat.Jpeg;

                case "PNG":
                    return SKEncodedImageFormat.Png;

                case "BMP":
                    return SKEncodedImageFormat.Bmp;

                default:
                    throw new PhotoFileFormatNotSupportedException(outFormat);
            }
        }
    }
}
