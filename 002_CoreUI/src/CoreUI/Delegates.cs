using System.Collections.Generic;
using System.Windows.Forms;
using CoreUI.Cons;
using CoreUI.TabMenu;

namespace CoreUI
{
    public partial class ButX
    {
        /// <summary>按钮单击</summary>
        public delegate void OnClickHan(ButX but);
    }

    public partial class ButImgX
    {
        /// <summary>按钮单击</summary>
        public delegate void OnClickHan();
    }

    public partial class MoveCon
    {
        /// <summary>移动方式</summary>
        public delegate void DelMoveCon();
    }

    /// <summary>SetALLCon 放入子控件后的处理</summary>
    public delegate void AllConFun(Control con);
}

namespace CoreUI.TabMenu
{
    public partial class TabConX
    {
        /// <summary>关闭选项卡前，返回 false 时不关闭</summary>
        public delegate bool TabEventHanel(int index, TabPar tab);
        /// <summary>选中的选项卡改变</summary>
        public delegate void TabEventHanel2(int index, TabPar tab);
        /// <summary>选项卡上松开鼠标</summary>
        public delegate void OnEventTabMouseUp(MouseEventArgs e);
    }
}

namespace CoreUI.Cons
{
    /// <summary>单击控件或复选框</summary>
    public delegate void ClickFunction(PsCheck con);
    /// <summary>菜单项勾选改变</summary>
    public delegate void ClickFunction2(PsCheck con, bool isSel);
}

namespace CoreUI.Cons.baseCon
{
    /// <summary>路径改变，exists 为路径是否存在</summary>
    public delegate void PathChange(object sender, string path, bool exists);
}

namespace HelpEditLib
{
    /// <summary>UIdevForm 确定后交回新的排序</summary>
    public delegate void funPB(List<object> objs);
}
