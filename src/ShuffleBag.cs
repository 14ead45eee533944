/*
 * Hands out the items of an array in random order without repeats: each Next draws one of the
 * items not drawn yet, and once all have been drawn the bag is refilled with the whole array.
 * An empty array gives the default value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShuffleBag<T>
{
	private readonly T[] items;

	private readonly List<T> remaining = new List<T>();

	public ShuffleBag(T[] items)
	{
		this.items = items ?? new T[0];
	}

	public T Next()
	{
		if (items.Length == 0)
		{
			return default(T);
		}
		if (remaining.Count == 0)
		{
			remaining.AddRange(items);
		}
		int index = Random.Range(0, remaining.Count);
		T item = remaining[index];
		remaining.RemoveAt(index);
		return item;
	}
}
