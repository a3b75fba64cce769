/*
 * Evaluates a single operation chosen by a label string. The constructor stores the label, a type
 * flag and two operands, and calc compares the label with the FUN entries to pick the computation.
 * Trig entries read rvalue as degrees, and the factorial-based entries round their operands to int
 * first.
 */
using System;

namespace VelviLin
{
    public class Fun
    {
        /// <summary>
        /// calc uses exact string equality against these entries, so a caller must pass a label
        /// exactly as stored.
        /// </summary>
        public static string[] FUN = new string[9] {"阶乘 X!",
		"正弦 sinX",
		"反余弦 conX",
		"反正切 tanX",
		"Log(X)",
		"x^y 乘方",
		"隔divx", 
		"C",
		"以㏑为底之对数"}; // 9

        private int type;
        private string op;

        private double lvalue;
        private double rvalue;

        private int precision = 8;

        public Fun(string op, int type, double lvalue, double rvalue)
        {
            this.op = op;
            this.type = type;
            this.lvalue = lvalue;
            this.rvalue = rvalue;
        }

        public double calc()
        {
            // type 0 returns lvalue unchanged, whatever op is.
            if (type == 0)
            {
                return lvalue;
            }
            if (op == FUN[0])
            {
                // Convert.ToInt32 rounds ties to even, so 4.5 becomes 4.
                return Factorial(Convert.ToInt32(lvalue));
            }
            if (op == FUN[1])
            {
                // The degrees are converted to radians: 30 becomes π/6, giving about 0.5.
                return Math.Sin(rvalue / 180d * Math.PI);
            }
            if (op == FUN[2])
            {
                return Math.Cos(rvalue / 180d * Math.PI);
            }
            if (op == FUN[3])
            {
                return Math.Tan(rvalue / 180d * Math.PI);
            }
            if (op == FUN[4])
            {
                return Math.Log(rvalue);
            }
            if (op == FUN[8])
            {
                // Dividing by log10(e) gives the natural log, so e yields 1.
                return Math.Log10(rvalue) / Math.Log10(2.7182818284590451d);
            }
            if (op == FUN[7])
            {
                return Combination(Convert.ToInt32(lvalue), Convert.ToInt32(rvalue));
            }
            if (op == FUN[6])
            {
                return FactorialQuotient(Convert.ToInt32(lvalue), Convert.ToInt32(rvalue));
            }
            if (op == FUN[5])
            {
                return Math.Pow(lvalue, rvalue);
            }
            // Any unmatched op yields 0.
            return 0d;
        }

        private double Combination(int a, int b)
        {
            // Factorials are doubles: exact up to 22!, so C(20, 2) gives 190, and rounded above
            // it. b > a makes a - b negative, which Factorial treats as 1.
            return Factorial(a) / (Factorial(b) * Factorial(a - b));
        }

        private double FactorialQuotient(int a, int b)
        {
            // For example, 5 and 3 give 120 / 6 = 20.
            return Factorial(a) / Factorial(b);
        }

        private double Factorial(int a)
        {
            // Zero and negative inputs give 1, and inputs above 170 overflow to infinity.
            if (a <= 1)
            {
                return 1;
            }

            return a * Factorial(a - 1);
        }
    }

}
