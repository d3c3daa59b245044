// Stand-in for the utility library's sequence extensions (Sirenix.Utilities.LinqExtensions): ForEach, FilterCast, Convert and AddRange.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sirenix.Utilities
{
    public static class LinqExtensions
    {
        // Runs the action on every item now, then hands the same sequence on.
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
                action(item);
            return source;
        }

        // The items that are of type T, cast to it.
        public static IEnumerable<T> FilterCast<T>(this IEnumerable source)
        {
            foreach (object item in source)
                if (item is T typed)
                    yield return typed;
        }

        public static IEnumerable<TResult> Convert<T, TResult>(this IEnumerable<T> source, Func<T, TResult> converter)
        {
            foreach (T item in source)
                yield return converter(item);
        }

        public static void AddRange<T>(this HashSet<T> hashSet, IEnumerable<T> range)
        {
            foreach (T item in range)
                hashSet.Add(item);
        }
    }
}
