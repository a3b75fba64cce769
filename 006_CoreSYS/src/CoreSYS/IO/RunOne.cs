/*
 * Detects whether another copy of the application is already running by creating a mutex named
 * after the product name. It also holds helpers that find a same-named process and bring its main
 * window forward through User32 calls.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;

namespace CoreSYS.IO
{
    // 单例运行
    public class RunOne
    {
        /// <summary>
        /// Passed as the show command to ShowWindowAsync when another instance's window is
        /// restored.
        /// </summary>
        static int 全局ID = 1;

        /// <summary>
        /// Kept static so the mutex stays referenced for the life of the process; ownsInstance
        /// records whether this process created it.
        /// </summary>
        static Mutex instance;

        static bool ownsInstance;

        // 显示窗口函数
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        // 置顶窗口函数
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        // 检测是否程序处于运行状态 返回true已经在运行,false 没有在运行
        public static bool IsRun()
        {
            // Later calls reuse the first result instead of creating a second mutex.
            if (instance != null)
                return !ownsInstance;
            bool createdNew;
            // Requests initial ownership; createdNew is false when a mutex with this name already
            // exists, meaning another copy holds it.
            instance = new Mutex(true, Application.ProductName, out createdNew);
            ownsInstance = createdNew;

            return !createdNew;
        }

        private static void HandleRunningInstance(Process instance)
        {
            ShowWindowAsync(instance.MainWindowHandle, 全局ID);
            SetForegroundWindow(instance.MainWindowHandle);
        }

        private static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            // Candidates share this process's name, and the current process is skipped by Id.
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            // 遍历正在有相同名字运行的例程
            foreach (Process process in processes)
            {
                // 忽略现有的例程
                if (process.Id != current.Id)
                {

                    // 确保例程从EXE文件运行
                    if (Assembly.GetExecutingAssembly().
                        Location.Replace("/", "\\") == current.MainModule.FileName)
                    {
                        // 返回另一个例程实例
                        return process;
                    }
                }
            }

            //没有另一个例程实例，返回空
            return null;
        }

        public RunOne()
        {

        }



    }
}
