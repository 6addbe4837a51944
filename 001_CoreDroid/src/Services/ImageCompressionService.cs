/*
 * Re-encodes an image as JPEG, lowering the quality until the result fits a size limit.
 */
using System;
using Android.Graphics;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.ImageCompressionService))]
namespace Core.Droid.Services
{
    public class ImageCompressionService : IImageCompressionService
    {
        /// <summary>
        /// Starts at compressionPercentage and drops 10 per pass, recompressing the original bytes
        /// each time. For example, 80 with a 200 KB limit tries 80, 70 and so on down to 20, then
        /// stops at 10 without trying it, and returns the last result even if it is still too
        /// large.
        /// </summary>
        public byte[] CompressImage(byte[] imageData, int compressionPercentage, int maxFileSizeInKb)
        {
            var compressImageResult = GetCompressedImage(imageData, compressionPercentage);

            if(compressImageResult != null)
            {
                // Integer division, so up to 1023 bytes over the limit still count as within it.
                var imageSizeInKb = compressImageResult.Length / 1024;
                var currentCompressionPercentage = compressionPercentage;

                while (imageSizeInKb > maxFileSizeInKb)
                {
                    currentCompressionPercentage -= 10;

                    if (currentCompressionPercentage <= 10)
                    {
                        break;
                    }

                    compressImageResult = GetCompressedImage(imageData, currentCompressionPercentage);
                    imageSizeInKb = compressImageResult.Length / 1024;
                }
            }

            return compressImageResult;
        }

        /// <summary>
        /// Null input or any exception yields null; bytes that do not decode give an empty array.
        /// </summary>
        private byte[] GetCompressedImage(byte[] imageData, int compressionPercentage)
        {
            if (imageData == null)
            {
                return null;
            }

            try
            {
                using (var src = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length))
                using (var ms = new System.IO.MemoryStream())
                {
                    src?.Compress(Bitmap.CompressFormat.Jpeg, compressionPercentage, ms);
                    src?.Recycle();
                    return ms.ToArray();
                }
            }
            catch(Exception)
            {
                return null;
            }
        }
    }
}
