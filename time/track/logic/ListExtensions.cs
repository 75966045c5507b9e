using System.Collections.Generic;

namespace time.track.logic
{
    public static class ListExtensions
    {
        /// <summary>A copy of the list and its items that shares nothing with the original.</summary>
        public static List<T> DeepClone<T>(this List<T> list) => SharedUtils.DeepClone(list);
    }
}
