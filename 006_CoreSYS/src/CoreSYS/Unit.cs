/*
 * Holds one element of a doubly linked sequence with priority, operator, code text, numeric value
 * and Type; the constructor leaves Pre and Next null, so callers must link neighbours themselves.
 */
using System;
using CoreSYS;

namespace CoreSYS
{
    public class Unit
    {
        public int PRI;
        public char Operation;
        public string Code;
        public double value;
        public int Type;
        public Unit Pre;
        public Unit Next;

        public Unit(int PRI, char Operation, string Code, double value, int Type)
        {
            this.PRI = PRI;
            this.Operation = Operation;
            this.Code = Code;
            this.value = value;
            this.Type = Type;

            this.Pre = null;
            this.Next = null;
        }
    }
}
