/*
 * Helpers over lists and sequences: a lazy distinct-by-key filter, two greedy grouping routines,
 * an in-place null remover and an in-place gapped insertion sort driven by a caller comparison.
 * The methods share no state, and the list methods change the list passed in.
 */
namespace CoreSYS
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public static partial class LinqExp
	{
        public static IEnumerable<TSource> Distinct<TSource, TKey>(this IEnumerable<TSource> source,
             Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> hashSet = new HashSet<TKey>();
            using IEnumerator<TSource> enumerator = source.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var element = enumerator.Current;
                // HashSet.Add returns false for a key already seen, so only the first element with
                // each key is yielded, in source order, while the result is enumerated.
                if (hashSet.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        public static List<List<T>> FenZu<T>(List<T> list, FenZuFun<T> fun)
        {
            List<List<T>> listFeiL = new();
            for (int i = 0; i < list.Count; i++) {
                bool needsNewGroup = true;
                for (int j = 0; j < listFeiL.Count; j++) {
                    // An item is tested only against the first member of each group and joins the
                    // first group that matches; with a same-parity test, [1,2,3] gives
                    // [[1,3],[2]].
                    if (fun(listFeiL[j][0], list[i])) {
                        needsNewGroup = false;
                        listFeiL[j].Add(list[i]);
                        break;
                    }
                }
                if (needsNewGroup) {
                    List<T> newGroup = new();
                    newGroup.Add(list[i]);
                    listFeiL.Add(newGroup);
                }
            }
            return listFeiL;
        }

        public static List<List<T>> FenZu2<T>(List<T> list, FenZuFun2<T> fun) {
            List<List<T>> listFeiL = new();
            for (int i = 0; i < list.Count; i++) {
                bool needsNewGroup = true;
                for (int j = 0; j < listFeiL.Count; j++) {
                    // Same greedy grouping as FenZu, but the test also gets the item's index i and
                    // the candidate group's index j.
                    if (fun(listFeiL[j][0], list[i], i, j)) {
                        needsNewGroup = false;
                        listFeiL[j].Add(list[i]);
                        break;
                    }
                }
                if (needsNewGroup) {
                    List<T> newGroup = new();
                    newGroup.Add(list[i]);
                    listFeiL.Add(newGroup);
                }
            }
            return listFeiL;
        }
        
        public static void DelNull<T>(this List<T> data) {
            for (int i = 0; i < data.Count; i++) {
                if (data[i] == null) {
                    data.RemoveAt(i);
                    // Stepping i back rechecks the element that RemoveAt shifted into slot i, so
                    // adjacent nulls are all removed.
                    i--;
                }
            }
        }


        public static void SortSky<T>(this List<T> data, PXOBJ<T> fun)
        {
            if (data.Count <= 1)
                return;

            int count = data.Count;

            // Gaps halve from count/2 down to 1, e.g. count 5 gives gaps 2 then 1; the final gap-1
            // pass is a plain insertion sort over every element.
            for (int d = count / 2; d > 0; d /= 2)
            {
                // 直接移动大数字，追求速度
                for (int j = d; j < count; j += d)
                {
                    T temp = data[j];
                    for (int i = j - d; i >= 0; i -= d)
                    {
                        // While fun(data[i], temp) is true, data[i] shifts right by d, so fun
                        // meaning "greater than" sorts ascending.
                        if (fun(data[i], temp))
                        {
                            data[i + d] = data[i];
                            // j is a multiple of d, so i reaches 0; temp then goes to the front
                            // after the last shift.
                            if (i == 0)
                            {
                                data[i] = temp;
                                break;
                            }
                        }
                        else
                        {
                            data[i + d] = temp;
                            break;
                        }
                    }
                }
            }
        }

    }
}
