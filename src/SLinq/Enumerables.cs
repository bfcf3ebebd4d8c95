/*
 * Builds a dictionary of items by a key selector; Dictionary.Add throws on a duplicate or null
 * key.
 */
using System;
using System.Collections.Generic;

namespace SLinq
{
	public static class Enumerables
	{
		public static Dictionary<TKey, T> ToDictionary<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
		{
			Dictionary<TKey, T> dictionary = new Dictionary<TKey, T>();
			foreach (T item in items)
				dictionary.Add(key(item), item);
			return dictionary;
		}
	}
}
