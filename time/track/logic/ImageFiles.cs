using System.Drawing;
using System.IO;

namespace time.track.logic
{
    public static class ImageHelper
    {
        /// <summary>The picture in the file, read into memory so that the file stays free (it can be overwritten while the image is in use).</summary>
        public static Image LoadImageFromFileEx(string fileName)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
            using (var image = Image.FromStream(stream))
                return new Bitmap(image);
        }
    }
}
