/*
 * Lazily yields each item whose key has not been seen before, keeping the first of any duplicates
 * in source order.
 */
using System;
using System.Collections.Generic;

namespace SuperExcel.NOPI.Excel;
public static class LinqExp
{
	public static IEnumerable<TSource> SysDis<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
	{
		HashSet<TKey> hashSet = new HashSet<TKey>();
		foreach (TSource item in source)
		{
			TKey key = keySelector(item);
			if (hashSet.Add(key))
			{
				yield return item;
			}
		}
	}
}
