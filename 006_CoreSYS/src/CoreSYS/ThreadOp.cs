/*
 * Runs a callback repeatedly on background threads. Each ThreadOp owns one thread that calls upFun
 * with its name until upFun returns true or Close is called. When upmin is nonzero, a private
 * RenderTimer spaces the calls, and sleep sets the wait between checks. ThreadServer builds
 * threadNum ThreadOps in Start and starts them all. Its Play setter suspends or resumes every
 * thread, and End closes each one. Play and End depend on Start being called first, because thres
 * is only created there.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;

namespace CoreSYS
{
    //线程完成之后委托
    public delegate bool UpDate(string na);

    public partial class ThreadOp
    {
        public String name;
        public int sleep;                      // 休眠多少时间， ms
        public int upmin;                      // 调用死循环的间隔;
        RenderTimer timer;
        Thread ob;
        public UpDate upFun;
        bool stop;
        /// <summary>
        /// Set to true by Start. Afterwards it records whether Play last left the thread resumed
        /// (true) or suspended (false).
        /// </summary>
        bool run;
        /// <summary>
        /// Stopwatch milliseconds at the last upFun call, used only when upmin is nonzero.
        /// </summary>
        long nowT;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThreadOp(string name, UpDate upFun, int sleep, int upmin, ThreadPriority priority)
        {
            this.name = name;
            this.upFun = upFun;
            this.sleep = sleep;
            this.upmin = upmin;
            timer = new RenderTimer();
            ob = new Thread(OnUpLoop);
            ob.Name = name;
            ob.IsBackground = true;
            ob.Priority = priority;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            ob.Start();
            run = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            stop = true;
            // A thread suspended through Play would never reach its stop check, so Close resumes
            // it. A thread that was never started is not alive and is left alone.
            if (!run && ob.IsAlive)
            {
                run = true;
                ob.Resume();
            }
        }

        public bool Play
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return run;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Once Close has been called, and while the thread is not alive (not started or
                // ended), Play changes nothing, and run keeps its last value.
                if (stop || !ob.IsAlive)
                    return;
                if (value && !run)
                {
                    ob.Resume();
                }
                else if (value == false && run)
                {
                    ob.Suspend();
                }
                run = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Pause()
        {
            // Pause suspends the thread through Play, so run is updated and setting Play to true
            // resumes it.
            Play = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnUpLoop()
        {
            nowT = 0;
            while (true)
            {
                // Close sets the flag and resumes a suspended thread, so the thread ends at the top
                // of its next pass, after any running callback or sleep has finished.
                if (stop)
                {
                    ob.Abort();
                    return;
                }
                // With upmin 0 there is no throttling: upFun is called back to back, with no sleep
                // between calls.
                if (upmin != 0)
                {
                    // Example: with upmin 50 and nowT 0, a reading of 30 ms sleeps for sleep ms
                    // and checks again. A reading of 51 ms sets nowT to 51 and calls upFun. The
                    // comparison is strict, so exactly 50 ms still waits.
                    if (timer.ElapsedMilliseconds - nowT > upmin)
                    {
                        nowT = timer.ElapsedMilliseconds;
                    }
                    else
                    {
                        Thread.Sleep(sleep);
                        continue;
                    }

                }
                // A true result ends the loop and the thread, and run keeps its value.
                if (upFun(name))
                {
                    break;
                }
                
            }
            
        }
    }

    public class ThreadServer // 管理线程
    {
        public List<ThreadOp> thres;

        public int threadNum;

        // 线程休眠时间
        int sleep; 
        // 线程优先级
        ThreadPriority priority;
        // 间隙时间
        int upmin;
        UpDate upFun;
        bool playT;

        /// <summary>
        /// With the defaults, each thread calls upFun continuously, since upmin 0 disables both
        /// throttling and the 10 ms sleep.
        /// </summary>
        public ThreadServer(int threadNum, UpDate upFun, int sleep = 10, int upmin = 0, ThreadPriority priority = ThreadPriority.Normal)
        {
            this.threadNum = threadNum;
            this.upFun = upFun;
            this.sleep = sleep;
            this.upmin = upmin;
            this.priority = priority;
        }

        public bool Play
        {
            get
            {
                return playT;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Throws if thres is still null, meaning Start has not run yet. Threads that are
                // closed or no longer alive ignore the value, but playT still records it.
                foreach (var a in thres)
                {
                    a.Play = value;
                }
                playT = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            int i;
            thres = new List<ThreadOp>();
            for (i = 0; i < threadNum; i++)
            {
                // Every thread shares the same upFun and is named by its index, "0" to
                // threadNum-1. That name is the only argument that lets upFun tell the threads
                // apart.
                thres.Add(new ThreadOp(i.ToString(), upFun, sleep, upmin, priority));
            }

            foreach (var a in thres)
            {
                a.Start();
            }
            playT = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void End()
        {
            foreach (var a in thres)
            {
                a.Close();
            }
        }
    }
}
