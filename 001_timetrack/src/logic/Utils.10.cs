using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace time.track.logic
{
    public static partial class Utils
    {
        /// <summary>The bitmap as PNG bytes, as Bytes2Bitmap reads them back.</summary>
        public static byte[] Bitmap2Bytes(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
