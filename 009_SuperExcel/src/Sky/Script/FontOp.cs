/*
 * Binds a font operation object to an NxOp through NpBase.
 */
namespace Sky.Script
{
    public class FontOp : NpBase
    {
        public FontOp(NxOp np) : base(np)
        {
        }
    }
}
