/*
 * Rounds doubles with either the away-from-zero or the banker's midpoint rule, formats them to a
 * fixed number of decimals, and spreads rounding error over a set of values so that their rounded
 * parts add up to a rounded total. Every Leveling overload ends in the ref Double[] version. The
 * pointer overloads copy the pointed-to values into a temporary array, level it, and write the
 * results back; the overloads without a sum compute it first. test prints the inputs, the total
 * and the leveled values to the console.
 */
using System;
using System.Collections.Generic;

namespace CoreSYS
{
    /// <summary>
    /// 常用四舍五入
    /// </summary>
    public static class RoundOp
    {
        /// <summary>
        /// 测试尾数处理
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="lt"></param>
        /// <param name="bit"></param>
        /// <param name="ds"></param>
        public static void test(RoundType rt, LeveType lt, int bit, Double[] ds)
        {
            Double sum = 0;
            String s = "";
            double sumX = 0;
            String sX = "";

            /* 尾数处理 */
            sum = 0d;
            for (int i = 0; i < ds.Length; i++)
            {
                s += string.Format(" {0}", ds[i]);
                sum += ds[i];
            }
            // The total is rounded here for display; Leveling rounds it again with the same
            // settings, so the result does not change.
            sum = Round(sum, bit, rt);
            s += string.Format(" = {0}", sum);
            // ds is changed in place, so the second loop prints and sums the leveled values rather
            // than the inputs.
            double d = Leveling(rt, lt, sum, bit, ref ds);

            sX = "";
            sumX = 0d;
            for (int i = 0; i < ds.Length; i++)
            {
                sX += string.Format(" {0}", ds[i]);
                sumX += ds[i];
            }
            sX += string.Format(" = {0}", sumX);
            Console.WriteLine("类型：{0},{1},{2}", rt.ToString(), lt.ToString(), bit);
            Console.WriteLine("测试：" + s);
            Console.WriteLine("unsafe测试：" + sX);
            Console.WriteLine("返回：[" + d.ToString() + "]");
        }
        
        /// <summary>
        /// 三种四舍五入方式
        /// </summary>
        /// <param name="v"></param>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double Round(double v, int x = 6, RoundType roundType = RoundType.传统四舍五入)
        {
            // Every RoundType other than 传统四舍五入 falls to Math.Round's default to-even rule; for
            // example 0.125 with x = 2 gives 0.13 here but 0.12 in the default branch.
            switch (roundType)
            {
                case RoundType.传统四舍五入:
                    return Math.Round(v, x, MidpointRounding.AwayFromZero);
                default:
                    return Math.Round(v, x);
            }

        }

        /// <summary>
        /// 指定显示小数位数
        /// </summary>
        /// <param name="v"></param>
        /// <param name="x"></param>
        /// <param name="roundType"></param>
        /// <param name="bit"></param>
        /// <returns></returns>
        public static string RoundText(double v, int x = 6, RoundType roundType = RoundType.传统四舍五入, int bit = 2)
        {
            return ForText(
                            Round(v, x, roundType)
                            , bit
                            );
        }

        /// <summary>
        /// 指定显示小数位数
        /// </summary>
        /// <param name="d"></param>
        /// <param name="bit"></param>
        /// <returns></returns>
        public static string ForText(double d, int bit = 2)
        {
            // Builds a pattern such as "{0:f2}" from bit, so 3.14159 with bit 2 becomes "3.14" in
            // the current culture's decimal format.
            return string.Format("{0:f" + bit + "}", d);
        }

        /// <summary>
        /// 小数部分配赋
        /// </summary>
        /// <param name="roundType"></param>
        /// <param name="leveType"></param>
        /// <param name="sum"></param>
        /// <param name="bit"></param>
        /// <param name="nums"></param>
        /// <returns></returns>
        public static unsafe Double Leveling(RoundType roundType, LeveType leveType, Double sum, int bit, params Double*[] nums)
        {
            Double[] tmp = new Double[nums.Length];

            /* unsafe */
            for (int i = 0; i < nums.Length; i++)
            {
                // Reads each pointee into the array so the array-based overload can do the work;
                // the loop after the call writes the adjusted values back through the same
                // pointers.
                tmp[i] = *nums[i];
            }
            double d = Leveling(roundType, leveType, sum, bit, ref tmp);
            for (int i = 0; i < nums.Length; i++)
            {
                *nums[i] = tmp[i];
            }
            return d;
        }
        
        /// <summary>
        /// 求和
        /// </summary>
        /// <param name="leveType"></param>
        /// <param name="bit"></param>
        /// <param name="nums"></param>
        /// <returns></returns>
        public static unsafe Double Leveling(RoundType roundType, LeveType leveType, int bit, params Double*[] nums)
        {
            /* unsafe */
            Double sum = 0;
            Double* d = null;
            Double*[] p = nums;
            foreach (var item in p)
            {
                d = item;
                sum += *d;
            }
            // Hands the computed sum to the pointer overload with a sum, which then copies, levels
            // and writes back.
            return Leveling(roundType, leveType, sum, bit, nums);
        }
        
        /// <summary>
        /// 小数部分配赋
        ///     常用于 由一总数据分配给个体时，各个体有取整要求
        /// </summary>
        /// <param name="roundType"></param>
        /// <param name="leveType"></param>
        /// <param name="sum"></param>
        /// <param name="bit"></param>
        /// <param name="nums"></param>
        /// <returns></returns>
        public static Double Leveling(RoundType roundType, LeveType leveType, Double sum, int bit, ref Double[] nums)
        {
            #region 小数部分配赋
            int[] n;
            Double v;
            Double a;
            Double err;

            // Rounding the target puts it on the same 10^-bit grid as the rounded parts, so their
            // difference is a whole number of units.
            sum = Round(sum, bit, roundType);

            /* 保留原值 */
            Double[] nums1 = new Double[nums.Length];
            for (int i = 0; i < nums.Length; i++)
            {
                // The unrounded originals are kept so Argmax can tell which values were rounded up
                // and which were rounded down.
                nums1[i] = nums[i];
            }

            /* 各值取舍并求和，记下最大值 */
            Double sumMax2 = 0; Double sumMax = 0; int maxIndex = 0;
            for (int i = 0; i < nums.Length; i++)
            {
                nums[i] = Round(nums[i], bit, roundType);
                // The strict comparison keeps the first of equal maxima, and because sumMax2
                // starts at 0, maxIndex stays 0 when no rounded value is positive.
                if (sumMax2 < nums[i])
                {
                    sumMax2 = nums[i];
                    maxIndex = i;
                }
                sumMax += nums[i];
            }

            /* 误差值 */
            a = sum - sumMax;
            // err keeps the difference found before any adjustment and is what every later exit
            // returns; its sign also picks the direction of the loop below.
            err = a;
            if (a == 0) return a;
            if (leveType == LeveType.不平差) return a;

            /* 误差全部计入最大值 */
            if (leveType == LeveType.最大值平差)
            {
                // Under 最大值平差 the whole difference goes to the largest rounded value, whatever its
                // size.
                nums[maxIndex] += a;
                return err;
            }

            /* 误差为正时补足取舍偏小的值，为负时扣减取舍偏大的值 */
            if (a > 0)
                n = Argmax(nums1, nums, false);
            else
                n = Argmax(nums1, nums, true);
            // Clears floating noise from the difference so the loop's exact comparison with zero
            // can succeed.
            a = Round(a, bit, RoundType.银行家舍入);
            // If no value was rounded in the needed direction, nothing is adjusted, and err is
            // still returned.
            if (n.Length == 0) return err;

            /* 等权赋值: 每次按一个精度单位逐个调整，直至误差为零 */
            while (a != 0)
            {
                // Steps through the chosen indices one unit at a time and starts over from the
                // first index while a is not zero. Example with bit 2 and inputs 1.004 ×3: the sum
                // 3.012 rounds to 3.01, the parts round to 1.00 each, so a = 0.01. One step gives
                // index 0 the value 1.01, and the loop stops.
                for (int i = 0; i < n.Length; i++)
                {
                    // 每个等权的量 = 10^(-bit)
                    v = (double)(1D / Math.Pow(10, bit));
                    v = Round(v, bit, RoundType.银行家舍入);
                    if (err > 0)
                    {
                        a -= v;
                        nums[n[i]] += v;
                    }
                    else
                    {
                        a += v;
                        nums[n[i]] -= v;
                    }
                    // Re-rounding after each step keeps a on the grid so that it reaches exactly
                    // zero.
                    a = Round(a, bit, RoundType.银行家舍入);
                    if (a == 0) break;
                }
            }
            return err;
            #endregion
        }
        /// <summary>
        /// 取出取舍后偏大(isUp)或偏小的下标
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="isUp"></param>
        /// <returns></returns>
        private static int[] Argmax(Double[] a, Double[] b, bool isUp)
        {
            List<int> f = new List<int>();
            for (int i = 0; i < b.Length; i++)
            {
                // Values unchanged by rounding go into neither list, so they are never adjusted.
                if (b[i] > a[i])
                {
                    if (isUp) f.Add(i);
                }
                else if (b[i] < a[i])
                {
                    if (!isUp) f.Add(i);
                }
            }
            return f.ToArray();
        }

        /// <summary>
        /// 小数部分配赋
        ///     常用于 总数据分配给个体时，各个体有取整要求
        /// </summary>
        /// <param name="roundType"></param>
        /// <param name="leveType"></param>
        /// <param name="bit"></param>
        /// <param name="nums"></param>
        /// <returns></returns>
        public static double Leveling(RoundType roundType, LeveType leveType, int bit, ref Double[] nums)
        {
            double sum = 0;
            foreach (var item in nums)
            {
                // The switch has only a default branch, so sum is the plain total of every element
                // whatever roundType is.
                switch (roundType)
                {
                    default:
                        sum += item;
                        break;
                }
            }
            return Leveling(roundType, leveType, sum, bit, ref nums);
        }
    }
}
