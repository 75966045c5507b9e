/*
 * One vertex or centre of a Polygons shape, kept as text.
 */
namespace time.track.utils.Model
{
    public class Coordinates
    {
        public string coordinates { get; set; }
    }
}
