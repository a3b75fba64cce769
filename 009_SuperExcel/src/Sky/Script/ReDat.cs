namespace Sky.Script
{
    public partial class ReDat
    {
        public ReDat(int sp, string txt, string newTxt) : base(txt, newTxt)
        {
            this.sp = sp;
        }
    }
}
