/*
 * Extension that lazily yields source elements in order, keeping only the first element for each
 * key returned by keySelector.
 */
using System;
using System.Collections.Generic;
namespace SuperExcel.ExcelCore
{
    public static class DelSame
    {
        public static IEnumerable<TSource> Distinct_ExcelOp<TSource, TKey>
    (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> exsitKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                TKey curKey = keySelector(element);
                // Add returns false for a key already seen, so keys 1, 2, 1 yield only the first
                // two elements.
                if (exsitKeys.Add(curKey))
                {//不重复
                    yield return element;
                }
            }

        }
    }
}
