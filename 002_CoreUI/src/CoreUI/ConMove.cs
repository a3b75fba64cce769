using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using CoreSYS;

namespace CoreUI
{
    /// <summary>
    /// 控件移动功能备用类
    /// </summary>
    public partial class MoveCon
    {
        /// <summary>
        /// 待移动控件
        /// </summary>
        public Control con;
        /// <summary>
        /// 移动方式委托
        /// </summary>
        public DelMoveCon moveFun;
        /// <summary>
        /// 控件移动功能备用类
        /// </summary>
        /// <param name="con">待移动控件</param>
        /// <param name="moveFun">移动方式委托</param>
        public MoveCon(Control con, DelMoveCon moveFun)
        {
            this.con = con;
            this.moveFun = moveFun;
        }
        /// <summary>
        /// 执行移动
        /// </summary>
        public void SenFun()
        {
            // Any failure, such as a disposed control or a throwing routine, is swallowed so that
            // one control cannot stop the loop.
            try
            {
                // The move routine runs on the control's UI thread; Invoke blocks this worker
                // thread until it finishes.
                con.Invoke(new DelMoveCon(moveFun));
                Application.DoEvents();
            }
            catch (Exception e) { }
        }
    }
    /// <summary>
    /// 控件移动(自动)控制工具
    /// </summary>
    public class ConMove
    {
        /// <summary>
        /// 静态实例
        /// </summary>
        public static ConMove m;
        /// <summary>
        /// 刷新帧率
        /// </summary>
        public int framerate;
        /// <summary>
        /// 计时器
        /// </summary>
        public RenderTimer time;
        /// <summary>
        /// 执行移动线程
        /// </summary>
        public Thread MoveThread;
        /// <summary>
        /// 添加任务缓存列表
        /// </summary>
        List<MoveCon> AddMoveExecList;
        /// <summary>
        /// 移除任务缓存列表
        /// </summary>
        List<MoveCon> RemMoveExecList;
        /// <summary>
        /// 执行移动任务列表
        /// </summary>
        public List<MoveCon> MoveList;
        /// <summary>
        /// 计时器
        /// </summary>
        RenderTimer __timer;
        /// <summary>
        /// 交替标识
        /// 防止线程同时访问MoveList(AddMoveExecList,RemMoveExecList)
        /// </summary>
        bool _isCon = false;

        /// <summary>
        /// 判断待添加项目是否可以添加(尚未添加过)
        /// </summary>
        /// <param name="con">待添加项目</param>
        /// <returns>未添加过返回true,已添加过返回false</returns>
        public bool isAdd(Control con)
        {
            // Checks only the active list, so two queued adds for the same control in one frame
            // both pass here; the worker thread checks again when it merges them.
            foreach (var v in MoveList)
                if (v.con == con)
                    return false;
            return true;
        }
        /// <summary>
        /// 添加自动移动控件及其移动方法
        /// </summary>
        /// <param name="con">自动移动控件</param>
        /// <param name="fun">移动方法</param>
        public void AddCon(Control con, MoveCon.DelMoveCon fun)
        {
            while (_isCon) ;
            // New entries are queued and only join MoveList after the current frame, so MoveList
            // is never changed while it is being iterated.
            lock (AddMoveExecList)
                AddMoveExecList.Add(new MoveCon(con, fun));
        }
        /// <summary>
        /// 从自动移动列表移除
        /// </summary>
        /// <param name="con">自动移动控件</param>
        public void DelCon(Control con)
        {
            int i = 0;
            while (true)
            {
                if (i >= MoveList.Count)
                {
                    break;
                }
                // Only the first match is queued for removal, and nothing happens if the control
                // is not in the list.
                if (MoveList[i].con == con)
                {
                    while (_isCon) ;
                    lock (RemMoveExecList)
                        RemMoveExecList.Add(MoveList[i]);
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// 控件移动(自动)控制工具
        /// </summary>
        public ConMove()
        {
            // The frame period is in milliseconds; 33 ms gives about 30 frames per second.
            framerate = 33;
            time = new RenderTimer();
            AddMoveExecList = new List<MoveCon>();
            RemMoveExecList = new List<MoveCon>();
            MoveList = new List<MoveCon>();
            __timer = new RenderTimer();
            // A background thread, so it never keeps the process alive after the forms close.
            MoveThread = new Thread(this.MoveExce);
            MoveThread.IsBackground = true;
            MoveThread.Priority = ThreadPriority.Highest;
            MoveThread.Start();
        }
        /// <summary>
        /// 用于线程执行
        /// </summary>
        void MoveExce()
        {
            long time;
            int sleeptime;
            while (true)
            {
                time = __timer.ElapsedMilliseconds;
                foreach (MoveCon v in MoveList)
                {
                    v.SenFun();
                }
                // The flag is raised while the queues are merged; AddCon and DelCon spin on it, and
                // each queue is locked, so they do not write to the queues during the merge.
                _isCon = true;
                lock (AddMoveExecList)
                if (AddMoveExecList.Count != 0)
                {
                    foreach (MoveCon v in AddMoveExecList)
                    {
                        // Duplicates are dropped here, so a control moves at most once per frame.
                        if (isAdd(v.con))
                        {
                            MoveList.Add(v);
                        }
                    }
                    AddMoveExecList.Clear();
                }
                lock (RemMoveExecList)
                if (RemMoveExecList.Count != 0)
                {
                    foreach (MoveCon v in RemMoveExecList)
                    {
                        MoveList.Remove(v);
                    }
                    RemMoveExecList.Clear();
                }
                _isCon = false;
                // The loop sleeps for the rest of the frame period: if the work took 10 ms, it
                // sleeps 33 - 10 = 23 ms. If the work took longer than one frame, the next frame
                // starts at once.
                sleeptime = (int)(framerate - (__timer.ElapsedMilliseconds - time));
                if (sleeptime > 0)
                    Thread.Sleep(sleeptime);
            }
        }

        /// <summary>
        /// The single shared instance starts its worker thread the first time the type is used.
        /// </summary>
        static ConMove() { m = new ConMove(); }
    }
    /// <summary>
    /// 字体类
    /// </summary>
    [Serializable]
    public class PELVILIAFont
    {
        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontName;
        /// <summary>
        /// 字体大小
        /// </summary>
        public int FontSize;
        /// <summary>
        /// 字体样式
        /// </summary>
        public int fontStyle;
        /// <summary>
        /// 获取字体
        /// </summary>
        public System.Drawing.Font Font { get { return this.GetFont(); } }


        System.Drawing.Font _font;
        /// <summary>
        /// 获取字体
        /// </summary>
        /// <returns>System.Drawing.Font</returns>
        public System.Drawing.Font GetFont()
        {
            // The font is built once and cached, so later changes to the name, size or style
            // fields have no effect. An unknown name falls back to the default typeface, keeping
            // the same size and style.
            if (_font == null) try { _font = new System.Drawing.Font(FontName, (float)FontSize, (System.Drawing.FontStyle)fontStyle); }
                catch (Exception e) { _font = new System.Drawing.Font("宋体", (float)FontSize, (System.Drawing.FontStyle)fontStyle); }
            return _font;
        }
        /// <summary>
        /// 字体类
        /// </summary>
        /// <param name="FontName">字体名称</param>
        /// <param name="FontSize">字体大小</param>
        public PELVILIAFont(string FontName, int FontSize)
        {
            this.FontName = FontName;
            this.FontSize = FontSize;
            this.fontStyle = 0;
        }
        public PELVILIAFont(string FontName, int FontSize, int fontStyle) : this(FontName, FontSize)
        {
            this.fontStyle = fontStyle;
        }
        public PELVILIAFont(string FontName, int FontSize, System.Drawing.FontStyle fontStyle) : this(FontName, FontSize, (int)fontStyle)
        {
        }
        /// <summary>
        /// 字体类
        /// </summary>
        public PELVILIAFont() { }
        /// <summary>
        /// 外观
        /// </summary>
        public PELVILIAFontStyle style;
    }
    /// <summary>
    /// 字体外观
    /// </summary>
    public enum PELVILIAFontStyle
    {
        Standard
    }
}
