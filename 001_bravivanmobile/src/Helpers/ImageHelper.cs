/*
 * Converts image streams into forms the UI can use. ResizeImage decodes a stream, scales it to the
 * given size, and returns an ImageSource backed by a byte copy. StreamToBase64DataUri builds on
 * StreamToByteArray to produce a data URI string.
 */
using Microsoft.Maui.Graphics.Platform;

namespace bravivan.mobile.Helpers
{
    public static class ImageHelper
    {
        public static async Task<ImageSource> ResizeImage(Stream inputStream, int width, int height)
        {

            using var sourceBitmap = PlatformImage.FromStream(inputStream);
            using var resizedBitmap = sourceBitmap.Resize(width, height);
  
            using (var memoryStream = new MemoryStream())
            {
                await resizedBitmap.AsStream().CopyToAsync(memoryStream);
                memoryStream.Position = 0; 

                var imageBytes = memoryStream.ToArray();
                // Capturing the byte array lets the factory build a fresh stream each time the
                // source is read, even after memoryStream has been disposed.
                return ImageSource.FromStream(() => new MemoryStream(imageBytes));
            }

        }

        public static byte[] StreamToByteArray(Stream input)
        {

            using (MemoryStream ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }

        }

        public static string StreamToBase64DataUri(Stream input)
        {
            string base64= Convert.ToBase64String(StreamToByteArray(input));
            // The prefix always says PNG, whatever format the input bytes are in.
            return "data:image/png;base64," + base64;
        }

    }
}
