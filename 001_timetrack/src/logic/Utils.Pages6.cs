using System;
using System.Drawing;

namespace time.track.logic
{
    public static partial class Utils
    {
        /// <summary>An image larger than 256 px on a side is scaled down to fit, keeping its proportions; scaled tells whether it was.</summary>
        public static Bitmap ScaleImage(Bitmap image, out bool scaled)
        {
            const int max = 256;
            double factor = Math.Min(1.0, Math.Min((double)max / image.Width, (double)max / image.Height));
            scaled = factor < 1.0;
            return scaled ? new Bitmap(image, Math.Max(1, (int)(image.Width * factor)), Math.Max(1, (int)(image.Height * factor))) : image;
        }
    }
}
