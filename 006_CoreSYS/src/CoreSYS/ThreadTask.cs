using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace CoreSYS
{
    public partial class ThreadTask
    {

        /// <summary>
        /// 锁标记 
        /// </summary>
        int gLock;

        List<Thread> lst;
        List<object> objs;
        RunObjectFun funRun;

        public int taskCount;
        public int taskOKnum;
        public Control msgCon;
        TaskOKEvent taskMsg;

        /// <param name="maxNum">最大线程数</param>
        /// <param name="funs">需要运行对象</param>
        /// <param name="runFun">线程函数</param>
        /// <param name="msgCon">发送消息所在的控件</param>
        /// <param name="taskMsg">消息产生后运行的函数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThreadTask(int maxNum, List<object> funs, RunObjectFun runFun, Control msgCon, TaskOKEvent taskMsg)
        {
            taskCount = funs.Count;
            taskOKnum = 0;
            this.taskMsg = taskMsg;
            this.msgCon = msgCon;
            lst = new List<Thread>();
            this.objs = funs;
            this.funRun = runFun;
            // 计算每个线程需要运行的次数  
            int tN = 1, other = -1;
            // When there are no more threads than items, each thread takes one item and other
            // stays -1.
            if (maxNum < funs.Count)
            {
                // 能平均多少次
                tN = funs.Count / maxNum;
                // 还剩余多少次
                other = funs.Count % maxNum;
                other--;
            }
            // At most taskCount threads are started, so no thread starts with nothing to take (funs.Count
            // shrinks as the started threads take their items).
            for (int i = 0; i < maxNum && i < taskCount; i++)
            {
                Thread th = new Thread(thFun);
                th.IsBackground = true;
                th.Priority = ThreadPriority.Normal;
                // 如果有剩余任务
                if (other != -1)
                {
                    // 匹配剩余任务
                    if (i <= other)
                    {
                        th.Start(tN + 1);                                         // 让线程按给定固定次数运行
                    }
                    else
                    {
                        th.Start(tN);
                    }
                }
                else
                {
                    // 没有剩余任务
                    th.Start(tN);                                         // 让线程按给定固定次数运行
                 }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void thFun(object obj)
        {
            int maxn;
            List<object> bs;
            maxn = (int)obj;
            bs = new List<object>();
            // The items are taken off the front of the shared list under its lock, so no two
            // threads get the same item. The list passed in is empty once every thread has taken
            // its share.
            lock (objs)
            {
                for (int i = 0; i < maxn; i++)
                {
                    bs.Add(objs[0]);       // 取出第一个
                    objs.RemoveAt(0);
                }
            }

            foreach (var a in bs)
            {
                funRun(a);                              // 对于每个数据运行函数
                int okNum = Interlocked.Increment(ref taskOKnum);
                // Invoke blocks this thread until the UI thread runs taskMsg. The count passed is
                // the value this thread's own increment produced.
                msgCon.Invoke(new TaskOKEvent(taskMsg), new object[] { okNum, taskCount, a });
            }
        }
    }
}
