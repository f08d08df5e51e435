// Stand-in for UniLinq, Unity's copy of System.Linq: each method hands on to System.Linq.
using System;
using System.Collections.Generic;
using Linq = System.Linq.Enumerable;

namespace UniLinq
{
	/// <summary>
	/// Only these seven operators exist here, where UniLinq has the whole LINQ set; each one calls
	/// System.Linq.
	/// </summary>
	public static class Enumerable
	{
		public static IEnumerable<TResult> Select<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector) { return Linq.Select(source, selector); }
		public static IEnumerable<TSource> Where<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate) { return Linq.Where(source, predicate); }
		public static System.Linq.IOrderedEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector) { return Linq.OrderBy(source, keySelector); }
		public static TSource First<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate) { return Linq.First(source, predicate); }
		public static int Count<TSource>(this IEnumerable<TSource> source) { return Linq.Count(source); }
		public static TSource[] ToArray<TSource>(this IEnumerable<TSource> source) { return Linq.ToArray(source); }
		public static List<TSource> ToList<TSource>(this IEnumerable<TSource> source) { return Linq.ToList(source); }
	}
}
