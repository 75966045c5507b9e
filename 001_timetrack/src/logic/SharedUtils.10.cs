namespace time.track.logic
{
    public static partial class SharedUtils
    {
        public static T DeepCopy<T>(T value) => DeepClone(value);
    }
}
