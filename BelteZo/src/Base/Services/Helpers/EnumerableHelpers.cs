/*
 * Null-tolerant extension versions of common sequence, dictionary and Base64 operations. Unlike
 * the LINQ methods of the same names, a null source gives null, false, 0, default or an empty
 * sequence instead of throwing, except in IndexOf and IndexOfAll. Any, First, Last, Count, Where
 * and Convert also skip null items, so they only see or return non-null elements. Where, Convert,
 * Take and IndexOfAll are iterators: nothing in them runs, argument checks included, until the
 * result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace BelteZo.Base.Services.Helpers
{
    public static class EnumerableHelpers
    {
        /// <summary>
        /// Returns null, not an empty array, when items is null or has no elements; {1, 2} gives a
        /// new array [1, 2].
        /// </summary>
        public static T[] ToArray<T>( this IEnumerable<T> items )
        {
            T[] res = null;

            var list = items?.ToList( );

            int count = list?.Count ?? 0;

            if (count > 0)
            {
                res = new T[count];

                for (int i = 0; i < count; i++)
                {
                    res[i] = list[i];
                }
            }

            return res;
        }

        /// <summary>
        /// return value will be true if 'index' is greater or equal to 0 AND before 'count'
        /// return value will always be false if 'count' is null OR is less or equal to 0
        /// </summary>
        /// <param name="index">Index to test in range</param>
        /// <param name="count">Number of items; may be null</param>
        /// <returns></returns>
        public static bool IsIndexInRange( int index, int? count )
        {
            return count > 0 && index >= 0 && index < count;
        }

        public static string ToBase64String( this byte[] byteArray )
        {
            return byteArray != null ? System.Convert.ToBase64String(byteArray) : null;
        }

        public static byte[] ToByteArray( this string base64String )
        {
            // Only standard Base64 passes IsBase64String, so a string from AuthHelpers.ToBase64
            // that holds '-' or '_' or whose length is not a multiple of 4 returns null instead of
            // throwing.
            return base64String != null && IsBase64String(base64String) ? System.Convert.FromBase64String(base64String) : null;
        }

        public static void SetValueForKey( this Dictionary<string, string> details, string key, string value )
        {
            // A blank key or value leaves the dictionary untouched, so this can't clear an entry;
            // otherwise the trimmed value overwrites any existing one, e.g. "  abc " is stored as
            // "abc".
            if (details == null || string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(value))
            {
                return;
            }

            details[key] = value?.Trim( ) ?? string.Empty;
        }

        public static Dictionary<string, string> ExceptKeys( this Dictionary<string, string> items, List<string> excludedItems )
        {
            if (items == null)
            {
                return null;
            }
            else if (excludedItems == null)
            {
                // With nothing to exclude the same dictionary instance comes back, not a copy, so
                // later changes to either show in both.
                return items;
            }
            else
            {
                var newCollectionRes = new Dictionary<string, string>( );

                foreach (var pair in items)
                {
                    // Keys are matched by List.Contains with default string equality, so case
                    // matters.
                    if (!excludedItems.Contains(pair.Key))
                    {
                        newCollectionRes[pair.Key] = pair.Value;
                    }
                }

                return newCollectionRes;
            }
        }

        public static List<TSource> ToList<TSource>( this IEnumerable<TSource> source )
        {
            // A non-null source always gets a new list, even when it already is one.
            return source == null ? null : new List<TSource>(source);
        }

        public static IEnumerable<TSource> Take<TSource>( this IEnumerable<TSource> source, int count )
        {
            if (source != null)
            {
                int i = 0;
                foreach (var item in source)
                {
                    // A count of zero or less yields nothing; {a, b, c} with count 2 yields a and
                    // b, then breaks on reaching c.
                    if (i >= count)
                    {
                        break;
                    }

                    yield return item;

                    i++;
                }
            }
        }

        public static bool Contains<TSource>( this IEnumerable<TSource> source, TSource value, Func<TSource, TSource, bool> equalityPredicate = null )
        {
            if (source == null)
            {
                return false;
            }

            foreach (var item in source)
            {
                // Without a predicate, items compare by EqualityComparer<TSource>.Default; with
                // one, it is called as predicate(item, value) and the default comparison is
                // skipped.
                if (equalityPredicate == null && EqualityComparer<TSource>.Default.Equals(item, value))
                {
                    return true;
                }
                else if (equalityPredicate != null && equalityPredicate(item, value))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool Contains<TSource>( this IEnumerable<TSource> source, Func<TSource, bool> equalityPredicate )
        {
            if (source == null)
            {
                return false;
            }

            // A null predicate gives false rather than throwing, unlike Where and Convert.
            if (equalityPredicate == null)
            {
                return false;
            }

            foreach (var item in source)
            {
                if (equalityPredicate(item))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool Any<TSource>( this IEnumerable<TSource> list, Func<TSource, bool> predicate = null )
        {
            if (list != null)
            {
                foreach (var item in list)
                {
                    if (item != null && (predicate == null || predicate(item)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static TSource First<TSource>( this IEnumerable<TSource> source, Func<TSource, bool> predicate = null )
        {
            if (source != null)
            {
                foreach (var item in source)
                {
                    // {null, "a", "b"} gives "a" here, while Last walks the whole sequence and
                    // gives "b".
                    if (item != null && (predicate == null || predicate(item)))
                    {
                        return item;
                    }
                }
            }

            // When nothing matches, a value type returns its default, e.g. 0 for int, which can't
            // be told apart from a real 0 element.
            return default(TSource);
        }

        public static TSource Last<TSource>( this IEnumerable<TSource> source, Func<TSource, bool> predicate = null )
        {
            if (source == null)
            {
                return default(TSource);
            }

            var res = default(TSource);

            foreach (var item in source)
            {
                if (item != null && (predicate == null || predicate(item)))
                {
                    res = item;
                }
            }

            return res;
        }

        /// <summary>
        /// Compares with value.Equals, so a null value or null source throws.
        /// </summary>
        public static int IndexOf<TSource>( this IEnumerable<TSource> source, TSource value )
        {
            var index = 0;

            foreach (var item in source)
            {
                if (value.Equals(item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        public static IEnumerable<TTo> Convert<TFrom, TTo>( this IEnumerable<TFrom> source, Func<TFrom, TTo> predicate )
        {
            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }

            if (source != null)
            {
                foreach (var item in source)
                {
                    if (!(item is null))
                    {
                        // Null items are dropped before mapping, so the result can be shorter than
                        // the source; null results from the predicate itself are kept.
                        yield return predicate(item);
                    }
                }
            }
        }

        public static IEnumerable<TSource> Where<TSource>( this IEnumerable<TSource> source, Func<TSource, bool> predicate )
        {
            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }

            if (source != null)
            {
                foreach (var item in source)
                {
                    if (item != null && predicate(item))
                    {
                        yield return item;
                    }
                }
            }
        }

        public static int Count<TSource>( this IEnumerable<TSource> source, Func<TSource, bool> predicate = null )
        {
            var count = 0;

            if (source != null)
            {
                foreach (var item in source)
                {
                    // {"a", null, "b"} counts 2 when no predicate is given.
                    if (item != null && (predicate == null || predicate(item)))
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        public static IReadOnlyList<TSource> AsReadOnly<TSource>( this IEnumerable<TSource> source )
        {
            // Wraps a fresh list, so later changes to source don't show through the read-only
            // view.
            return source?.ToList()?.AsReadOnly();
        }

        /// <summary>
        ///     Returns all the indexes of value
        /// </summary>
        /// <param name="str">Text you are searching in</param>
        /// <param name="value">
        ///     Text you are looking for in str
        /// </param>
        /// <returns>
        ///     All the indexes of value in str, ignoring case
        /// </returns>
        public static IEnumerable<int> IndexOfAll( this string str, string value )
        {
            // An empty value would be found at the same index forever, since the step below adds
            // only its length; whitespace-only values are rejected as well.
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException("value cannot be empty", nameof( value ));
            }

            int index = 0;

            while (true)
            {
                index = str.IndexOf(value, index, StringComparison.OrdinalIgnoreCase);

                if (index == -1)
                {
                    break;
                }

                yield return index;

                // Searching resumes after the whole match, so matches never overlap: "aaaa"
                // searched for "aa" yields 0 and 2.
                index += value?.Length ?? 0;
            }
        }

        private static bool IsBase64String( this string s )
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return false;
            }

            s = s.Trim();

            // Checks shape only: after trimming, the length must be a multiple of 4, with the
            // standard alphabet and '=' only at the end; "QQ==" passes, "QQ" fails on length.
            return s.Length % 4 == 0 && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }
    }
}
