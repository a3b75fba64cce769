/*
 * Evaluates an arithmetic expression string in three passes. Analyse splits it into a doubly
 * linked list of operand and operator units, Calc fills in each operand unit's value, and Tree
 * arranges the operator units into a binary tree by priority. ExpCom runs these passes in that
 * order and returns the root's GetValue result as text. Calc must run before Tree because Tree
 * copies operand values into new leaf nodes rather than keeping the units.
 */
using System;
using System.Windows.Forms;
using VelviLin;

namespace CoreSYS
{
    public class ExpComput
    {
        /// <summary>
        /// The four binary operators Analyse splits on, ranked later as 1 for + and - and 2 for *
        /// and /.
        /// </summary>
        private char[] symbol = new char[] { '+', '-', '*', '/' };
        /// <summary>
        /// Digits and the point, which Calc uses to separate the numeric parts of an operand from a
        /// name between them.
        /// </summary>
        private char[] symbol2 = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.' };
        private bool IsSymbol(char ch)
        {
            for (int i = 0; i < symbol.Length; i++)
            {
                if (ch == symbol[i])
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsSymbol2(char ch)
        {
            for (int j = 0; j < symbol2.Length; j++)
            {
                if (ch == symbol2[j])
                {
                    return true;
                }
            }
            return false;
        }
        public Unit Analyse(string exp)
        {
            // PRI is three times the current bracket depth, so after adding 1 or 2 any operator
            // inside one more pair of brackets outranks every operator outside it.
            int PRI = 0;
            Unit Unit = null, Head = null, Pre = null;
            int index = 0, length = exp.Length;
            char ch;
            string temp = "";
            for (; index < length; index++)
            {
                ch = exp[index];
                if (ch == '(')
                {
                    PRI += 3;
                    continue;
                }
                if (ch == ')')
                {
                    PRI -= 3;
                    continue;
                }
                // An operator is taken only once a unit exists, with priority PRI plus its rank;
                // in 2*(3+4) the * gets 2 and the + gets 3+1=4.
                if (IsSymbol(ch) && Unit != null)
                {
                    int type;
                    if (ch == '+' || ch == '-')
                        type = 1;
                    else
                        type = 2;
                    Pre = Unit;
                    Unit.Next = new Unit(PRI + type, ch, "", 0, 0);
                    Unit = Unit.Next;
                    Unit.Pre = Pre;
                    continue;
                }
                // Operand text runs up to the next operator or ')', so '(' and any other
                // characters stay in temp; index is stepped back so the for loop's increment lands
                // on the character that stopped the scan.
                temp = "";
                while (index < length && !IsSymbol(exp[index]) && exp[index] != ')')
                {
                    ch = exp[index];
                    temp += ch;
                    index++;
                }
                index--;
                // Operands are linked in at the current PRI with a blank operator character, and
                // Head keeps the first unit as the list's entry point.
                if (Head == null)
                {
                    Unit = new Unit(PRI, ' ', temp, 0, 2);
                    Head = Unit;
                }
                else
                {
                    Pre = Unit;
                    Unit.Next = new Unit(PRI, ' ', temp, 0, 2);
                    Unit = Unit.Next;
                    Unit.Pre = Pre;
                }
            }
            return Head;
        }

        /// <summary>
        /// For each unit whose Type is not 0, splits Code into a leading number a, a following run
        /// of non-numeric characters name and a trailing number b, then stores Fun's result in
        /// value; the list is updated in place.
        /// </summary>
        public Unit Calc(Unit head)
        {
            Unit i = head;
            string temp;
            string name;
            int j, length; double a, b;
            int Decimal, Decimal2;
            int hasName;
            char ch;
            while (i != null)
            {
                if (i.Type != 0)
                {
                    temp = i.Code;
                    length = temp.Length;
                    name = "";
                    a = 0; b = 0;
                    Decimal = 0; Decimal2 = 0;
                    j = 0;
                    hasName = 0;
                    // Before a point a is multiplied by 10 per digit; after it Decimal gives the
                    // place, so 12.5 builds 1, then 12, then 12 + 5×10^-1 = 12.5.
                    while (j < length && IsSymbol2(temp[j]))
                    {
                        ch = temp[j];
                        if (ch == '.')
                        {
                            Decimal++;
                            j++;
                            continue;
                        }
                        if (Decimal == 0)
                            a *= 10;
                        a += (((int)ch - 48) * Math.Pow(10, -Decimal));
                        j++;
                        if (Decimal != 0)
                            Decimal++;
                    }
                    while (j < length && !IsSymbol2(temp[j]))
                    {
                        ch = temp[j];
                        name += ch;
                        hasName = 1;
                        j++;
                    }
                    // b is read like a, so for the text 3x4.5 a is 3, name is x, hasName is 1 and
                    // b is 4.5.
                    while (j < length && IsSymbol2(temp[j]))
                    {
                        ch = temp[j];
                        if (ch == '.')
                        {
                            Decimal2++;
                            j++;
                            continue;
                        }
                        if (Decimal2 == 0)
                            b *= 10;
                        b += (((int)ch - 48) * Math.Pow(10, -Decimal2));
                        j++;
                        if (Decimal2 != 0)
                            Decimal2++;
                    }
                    Fun fun = new Fun(name, hasName, a, b);
                    i.value = fun.calc();
                }
                i = i.Next;
            }
            return head;
        }
        /// <summary>
        /// Node holds the latest operator node and PRI its priority, while Pre is the root that is
        /// returned; each operator node gets leaves holding the values of its neighbouring operand
        /// units.
        /// </summary>
        public Node Tree(Unit head)
        {
            Node Pre = null, Prech = null, node = null;
            Unit Unit = head;
            int PRI = 0;
            bool IsEmpty = false;
            while (Unit != null)
            {
                if (Unit.Type == 0)
                {
                    IsEmpty = true;
                    if (Pre == null)
                    {
                        Prech = new Node(Unit.Operation, Unit.PRI, 1);
                        Pre = Prech;
                        node = Pre;
                        PRI = Unit.PRI;
                        Prech.Left = new Node(' ', 0, 0, Unit.Pre.value);
                        Prech.Right = new Node(' ', 0, 0, Unit.Next.value);
                    }
                    else if (Unit.PRI > PRI)
                    {
                        // A higher priority binds tighter: the new node replaces the previous
                        // node's right leaf and takes that same operand as its left, so the + in
                        // 2*(3+4) becomes the right child of *.
                        Prech = new Node(Unit.Operation, Unit.PRI, 1);
                        node.Right = Prech;
                        Prech.Head = node;
                        node = node.Right;
                        node.Left = new Node(' ', 0, 0, Unit.Pre.value);
                        node.Right = new Node(' ', 0, 0, Unit.Next.value);
                        PRI = Unit.PRI;
                    }
                    else
                    {
                        // The new operator takes the highest node of the right-hand chain whose
                        // priority is not below its own (the root only when all of them are).
                        while (node.Head != null && node.Head.GetPRI() >= Unit.PRI)
                            node = node.Head;
                        // The new node takes the climbed-to subtree as its left operand and either
                        // becomes the root or replaces that subtree as its parent's right child;
                        // in 2*3+4 the + (1) climbs past * (2) and becomes the root.
                        Prech = new Node(Unit.Operation, Unit.PRI, 1);
                        Prech.Left = node;
                        Prech.Right = new Node(' ', 0, 0, Unit.Next.value);
                        if (node.Head == null)
                            Pre = Prech;
                        else
                        {
                            node.Head.Right = Prech;
                            Prech.Head = node.Head;
                        }
                        node = Prech;
                        PRI = Unit.PRI;
                    }
                }
                Unit = Unit.Next;
            }
            // IsEmpty is set once any operator is seen; without one the expression is a single
            // operand, so its computed value becomes a lone leaf.
            if (!IsEmpty)
                Pre = new Node(' ', 0, 0, head.value);
            return Pre;
        }
        public string ExpCom(string Exp)
        {
            // An empty string is returned unchanged; otherwise the three passes run in order and
            // the root's value is formatted with double.ToString.
            if (Exp == "") return Exp;
            Unit head = Analyse(Exp);
            head = Calc(head);
            Node t3 = Tree(head);
            double _t3 = t3.GetValue();
            return _t3.ToString();
        }
    }
}
