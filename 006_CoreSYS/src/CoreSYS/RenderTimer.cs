/*
 * Measures time on a Stopwatch that starts when the object is built, and tracks the interval
 * between successive render calls. render stores the milliseconds since the previous call in
 * timeUp and moves beginTime to the current reading. waitTime reports milliseconds since that last
 * render without changing any state. Reset and Restart zero both the stopwatch and beginTime, so
 * later intervals measure from the new zero.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using CoreSYS;

namespace CoreSYS
{
	/// <summary>
	/// 基于周期的计时器，功能类时钟
	/// </summary>
	public class RenderTimer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
        public RenderTimer()
        {
			timer=new Stopwatch();
			// isRun starts true so that the first read of waitTime returns long.MaxValue rather
			// than an elapsed time.
			isRun=true;
			timer.Start();
        }
        public Stopwatch timer;
    	/// <summary>
    	/// Stopwatch milliseconds at the last render call; zero before the first call and after
    	/// Reset or Restart.
    	/// </summary>
    	long beginTime;
        /// <summary>
        /// Interval computed by the most recent render, exposed through TimeUp.
        /// </summary>
        long timeUp;
        public bool isRun;
        /// <summary>
        /// 获取当前实例测量得出的总运行时间
        /// </summary>
        public TimeSpan Elapsed { [MethodImpl(MethodImplOptions.NoInlining)]get { return timer.Elapsed; } }
        /// <summary>
        /// 运行时间
        /// </summary>
        public long ElapsedMilliseconds { [MethodImpl(MethodImplOptions.NoInlining)]get { return timer.ElapsedMilliseconds; } }
        /// <summary>
        /// 以系统时间为单位
        /// </summary>
        public long ElapsedTicks { [MethodImpl(MethodImplOptions.NoInlining)]
          get {
                return timer.ElapsedTicks;
            }
        }
        /// <summary>
        /// 运行状态
        /// </summary>
        public bool Running { [MethodImpl(MethodImplOptions.NoInlining)]get { return timer.IsRunning; } }
	    /// <summary>
		/// 启动或停止
		/// </summary>
		public bool Run
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return timer.IsRunning;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Start or Stop is called only when the requested state differs from the
                // stopwatch's current state.
                if (value != Run)
                {
                    if (value)
                    {
                        timer.Start();
                    }
                    else
                    {
                        timer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// 将运行时间归零
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            timer.Reset();
            // The stopwatch stays stopped after Reset, so waitTime reads 0 - 0 = 0 until Run is
            // set to true.
            beginTime = 0;
        }

        /// <summary>
        /// 重置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Restart()
        {
            // Reset stops the stopwatch and sets it to zero, and Start runs it again. beginTime is
            // set back to zero so the next render measures from the restart.
            timer.Reset();
            beginTime = 0;
            timer.Start();
        }

        public long TimeUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return timeUp;
            }
        }


        /// <summary>
        /// 等待时间，等待渲染下一画面，这个函数耗时不大 
        /// </summary>
        public long waitTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (isRun)
                {
                    isRun = false;
                    // This one-time value is larger than any real interval. isRun is cleared so
                    // that every later read measures from beginTime.
                    return long.MaxValue;
                }
                return timer.ElapsedMilliseconds - beginTime;//马上返回   

            }
        }

        /// <summary>
        /// 函数执行会导致程序一次渲染
        /// </summary>
        /// <returns>返回两次渲染相隔时间,毫秒级</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long render()
        {
            // Example: with beginTime 1000 and the stopwatch at 1016 ms, timeUp becomes 16 and
            // beginTime becomes 1016, so the next call measures from 1016.
            timeUp = timer.ElapsedMilliseconds - beginTime;
            beginTime = timer.ElapsedMilliseconds;
            return timeUp;
        }
	}
}
