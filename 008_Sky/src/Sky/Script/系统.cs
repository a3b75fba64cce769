/*
 * Shows text to the user: the list and params overloads of 提示框 route into the single-string one,
 * which opens a modal information box, while 气泡框 passes text to Steep.SteepShow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreSYS.IO;

namespace Sky.Script
{
    /// <summary>
    /// Excel系统类
    /// </summary>
    public class 系统
    {
        /// <summary>
        ///  信息框
        /// </summary>
        public void 提示框(string 提示内容)
        {
            // Blocks until the user presses OK.
            MessageBox.Show(提示内容, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 信息框，多行内容
        /// </summary>
        public void 提示框(List<string> 提示内容)
        {
            string strR = 提示内容.ListToText("\n");
            提示框(strR);
        }

        /// <summary>
        /// 信息框，多行内容
        /// </summary>
        public void 提示框(params string[] 提示内容)
        {
            // Takes calls with two or more strings, such as 提示框("a","b"); a single string argument
            // binds to the string overload instead.
            提示框(提示内容.ToList() );
        }
        
        /// <summary>
        /// 弹框
        /// </summary>
        public void 气泡框(string txt)
        {
            Steep.SteepShow(txt);
        }
    }
}
