/*
 * The sequence helpers the scripts use; Where, ToList and Any behave as LINQ's do.
 */
using System;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public static class LinqExtensions
	{
		public static bool Any<T> (this IEnumerable<T> source, Func<T, bool> predicate)
		{
			foreach (var item in source)
			{
				if (predicate(item))
				{
					return true;
				}
			}
			return false;
		}

		public static IEnumerable<T> Where<T> (this IEnumerable<T> source, Func<T, bool> predicate)
		{
			foreach (var item in source)
			{
				if (predicate(item))
				{
					yield return item;
				}
			}
		}

		public static List<T> ToList<T> (this IEnumerable<T> source)
		{
			return new List<T>(source);
		}

		/// <summary>Runs the action on every item, at once.</summary>
		public static void Do<T> (this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
			{
				action(item);
			}
		}

		/// <summary>A stable sort where before(a, b) tells that a goes before b.</summary>
		public static IEnumerable<T> SortBy<T> (this IEnumerable<T> source, Func<T, T, bool> before)
		{
			var list = new List<T>(source);
			for (int i = 1; i < list.Count; i++)
			{
				var item = list[i];
				int j = i - 1;
				while (j >= 0 && before(item, list[j]))
				{
					list[j + 1] = list[j];
					j--;
				}
				list[j + 1] = item;
			}
			return list;
		}

		public static T RandomElement<T> (this IList<T> source)
		{
			return source.Count == 0 ? default(T) : source[UnityEngine.Random.Range(0, source.Count)];
		}
	}
}
