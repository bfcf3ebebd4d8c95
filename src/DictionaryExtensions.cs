/*
 * Sets a key's value, adding the key or overwriting it.
 */
using System.Collections.Generic;

public static class DictionaryExtensions
{
	public static void SetOrCreate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
	{
		dictionary[key] = value;
	}
}
