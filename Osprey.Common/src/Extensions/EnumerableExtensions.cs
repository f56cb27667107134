/*
 * Joins sequence items with a separator between neighbours but not before the first. A general
 * fold does the work, and two StringBuilder-based string joins use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Osprey.Common.Extensions
{
	public static class EnumerableExtensions
	{
		public static TResult ValueSeparate<TSource, TAccumulate, TResult>(this IEnumerable<TSource> entries,
			TAccumulate seed, Func<TAccumulate, TSource, TAccumulate> value, Func<TAccumulate, TAccumulate> separator,
			Func<TAccumulate, TResult> result)
		{
			if (entries == null || seed == null || value == null || separator == null)
				throw new ArgumentNullException();

			// sep starts as a one-shot step that swaps itself for separator and adds nothing. The
			// separator therefore runs before every item but the first: items 1, 2, 3 with ", "
			// give "1, 2, 3". An empty sequence returns result(seed).
			Func<TAccumulate, TAccumulate> sep = acc =>
			{
				sep = separator;
				return acc;
			};
			return entries.Aggregate(seed, (acc, item) => value(sep(acc), item), result);
		}

		/// <summary>
		/// Each item is formatted first, so "[{0}]" with ";" turns a, b into "[a];[b]".
		/// </summary>
		public static string ValueSeparate<T>(this IEnumerable<T> entries, string valueFormat, string separator)
		{
			return ValueSeparate(entries, new StringBuilder(), (acc, item) => acc.Append(string.Format(valueFormat, item)),
				acc => acc.Append(separator), acc => acc.ToString());
		}

		public static string ValueSeparate<T>(this IEnumerable<T> entries, string separator)
		{
			return ValueSeparate(entries, new StringBuilder(), (acc, item) => acc.Append(item),
				acc => acc.Append(separator), acc => acc.ToString());
		}
	}
}
