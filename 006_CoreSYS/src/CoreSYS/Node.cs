/*
 * Represents a binary expression tree: leaf nodes hold a number, while inner nodes hold an
 * operator, Left and Right children and a nonzero Expression flag. GetValue evaluates bottom-up
 * and caches each result in value. Head points to the parent only when the five-argument
 * constructor sets it.
 */
using CoreSYS;

namespace CoreSYS
{
    public class Node
    {
        public Node Left;
        public Node Right;
        public Node Head;
        
        private char Operation;
        private int PRI;
        private int Expression;
        private double value;

        public Node(char Operation, int PRI, int Expression, double value, Node Head)
        {
            this.Operation = Operation;
            this.PRI = PRI;
            this.Expression = Expression;
            this.value = value;
            this.Head = Head;
            this.Left = null;
            this.Right = null;
        }
        public Node(char Operation, int PRI,int Expression)
        {
            this.Operation = Operation;
            this.PRI = PRI;
            this.Expression = Expression;
            this.value = 0;
            this.Head = null;
            this.Left = null;
            this.Right = null;
        }
        public Node(char Operation, int PRI, int Expression, double value)
        {
            this.Operation = Operation;
            this.PRI = PRI;
            this.Expression = Expression;
            this.value = value;
            this.Head = null;
            this.Left = null;
            this.Right = null;
        }
        private char GetOperation()
        {
            return this.Operation;
        }
        public int GetPRI()
        {
            return this.PRI;
        }
        private int GetExp()
        {
            return this.Expression;
        }
        public double GetValue()
        {           
            double _Left, _Right;
            // A nonzero Expression marks an inner node, which needs both children set or the
            // recursion throws; for example, '+' over leaves 2 and 3 yields 5.
            if (this.GetExp() != 0)
            {
                _Left = Left.GetValue();
                _Right = Right.GetValue();
                // Clearing the flag turns this node into a cached leaf, so a later call returns
                // value without recursing again.
                this.Expression = 0;
                switch (this.GetOperation())
                {
                    case '+': return this.value = _Left + _Right;
                    case '-': return this.value = _Left - _Right;
                    case '*': return this.value = _Left * _Right;
                    // Division by zero follows double rules, giving infinity or NaN rather than
                    // throwing.
                    case '/': return this.value = _Left / _Right;
                    // Any operator other than these four evaluates to 0.
                    default: return this.value = 0;
                }
            }
            else
                return this.value;
        }
    }
}
