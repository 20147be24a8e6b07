/*
 * Adds a ForEach extension that runs an action on each item in enumeration order; an exception
 * from the action ends the loop.
 */
using System.Collections.Generic;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    internal static class IEnumerableExtensions
    {
        internal static void ForEach<T>(this IEnumerable<T> list, System.Action<T> action)
        {
            foreach (T item in list)
            {
                action(item);
            }
        }
    }
}
