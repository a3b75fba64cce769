/*
 * Wraps common dialogs: a folder picker, and Ookii progress dialogs that run caller-supplied work
 * in the dialog's DoWork handler. The work reports percentages back through the dialog, and each
 * progress method returns whether a user cancellation was seen. OpenFile and OpenSaveFile return
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Ookii.Dialogs;
using System.Management;
using System.Web;

namespace NorvaFen
{
    public static partial class Dop
    {
        /// <summary>
        /// 打开文件
        /// </summary>
        static public string OpenFile()
        {
            return "";
        }
        /// <summary>
        /// 打开保存文件对话框
        /// </summary>
        static public string OpenSaveFile()
        {
            return "";
        }

        /// <summary>
        /// 打开目录
        /// </summary>
        /// <param name="defPath">默认打开路径</param>
        static public string OpenDir(string title, string defPath = "")
        {
            VistaFolderBrowserDialog dop = new VistaFolderBrowserDialog();
            dop.Description = title;
            dop.SelectedPath = defPath;
            dop.ShowNewFolderButton = true;

            // Returns the chosen folder on OK and an empty string on cancel or close, so callers
            // test for empty rather than null.
            if (dop.ShowDialog() == DialogResult.OK)
            {
                return dop.SelectedPath;
            }
            else
            {
                return "";
            }
        }


        static public int GetBFB(int p, int cout)
        {
            // Truncates toward zero: p=1 and cout=3 give 33.33, returned as 33.
            int a = (int)((double)p / (double)cout * 100);

            return a;
        }

        //显示进度条
        //委托
        static public bool ShowPro(ProgFun fun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
        {
            ProgressDialog   pro = new ProgressDialog(new Container());
            pro.ShowTimeRemaining = true;
            pro.WindowTitle = title;
            pro.ShowCancelButton = ShowCanelButton;
            if (ShowCanelButton == false)
            {
                pro.CancellationText = "";
            }


            bool isExit = false;

            pro.DoWork += (a, b) =>
            {
                // The callback handed to fun reports x as both the bar value and a percent text,
                // then returns true once cancellation is pending so fun can stop its own loop.
                fun((x) =>
                {
                  
                    pro.ReportProgress(x, conText, string.Format("{0}%",x));

                    isExit = pro.CancellationPending;

                    return isExit;
                });
            };
            pro.ShowDialog();

            // Holds the cancellation flag from the callback's last call, and is false if fun never
            // called it.
            return isExit;
        }

        static public bool ForShowPro<T>( List<T> objs, ForFun<T> objFun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
        {
            ProgressDialog pro = new ProgressDialog(new Container());
            pro.ShowTimeRemaining = true;
            pro.WindowTitle = title;
            pro.ShowCancelButton = ShowCanelButton;
            if (ShowCanelButton == false)
                pro.CancellationText = "";            

            var IsExit = false;

            pro.DoWork += (a, b) =>
            {
                int i=0;
                for (i = 0; i < objs.Count; i++)
                {
                    // objFun runs before the cancellation check, so the current item is still
                    // processed; returning false ends the loop without setting IsExit.
                    if (!objFun(objs[i], i, pro.CancellationPending))
                        return;
                    IsExit = pro.CancellationPending;
                    if (IsExit)
                        return;
                    // Uses the index before it is incremented, so with 4 items the bar shows 0,
                    // 25, 50 and 75 and never reaches 100.
                    int v = GetBFB(i, objs.Count);
                    pro.ReportProgress(v, conText, string.Format("{0}%", v));
                }
            };
            pro.ShowDialog();

            return IsExit;
        }

        static public bool ForShowPro<T>( T[] objs, ForFun<T> objFun, bool ShowCanelButton = false, string title = "进度...", string conText = "正在处理中，请稍等！")
        {
            // Copies the array into a list and delegates to the list overload.
            return ForShowPro(objs.ToList(), objFun, ShowCanelButton, title, conText);
        }




    }
}
