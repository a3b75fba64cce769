/*
 * Static entry points forward to one shared ExpComput; the Unit overload runs Calc, builds a Node
 * tree from the result, evaluates its root and returns the number as text.
 */
namespace CoreSYS
{
    public class Exp
    {
        private static ExpComput Exp1 = new ExpComput();
        
        public static string Comput(string exp)
        {
            return Exp1.ExpCom(exp);
        }
        public static string Comput(Unit unit)
        {
            unit = Exp1.Calc(unit);
            Node Node = Exp1.Tree(unit);
            double _double = Node.GetValue();
            return _double.ToString() ;
        }
        public static Unit GetUnit(string exp)
        {
            return Exp1.Analyse(exp);
        }
    }
}
