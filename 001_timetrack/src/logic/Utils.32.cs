using System.Drawing;

namespace time.track.logic
{
    public static partial class Utils
    {
        /// <summary>The colour as HTML's "#RRGGBB" (the vacation map's colour fields).</summary>
        public static string HexConverter(Color color) => "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
    }
}
