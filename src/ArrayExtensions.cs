/*
 * Extensions on arrays: pick an element at random, or test membership.
 */
using System;

public static class ArrayExtensions
{
	public static T Random<T>(this T[] array)
	{
		return array[UnityEngine.Random.Range(0, array.Length)];
	}

	public static bool Contains<T>(this T[] array, T item)
	{
		return Array.IndexOf(array, item) >= 0;
	}
}
