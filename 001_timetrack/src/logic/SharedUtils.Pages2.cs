namespace time.track.logic
{
    public static partial class SharedUtils
    {
        public static double GetDouble(object value) => GetDouble(value, 0);
    }
}
