/*
 * Static helpers for a desktop app: they find and kill the processes holding a file by running the
 * external handle.exe and passing its output to ProcessOp, check whether a file is locked by
 * trying an exclusive open, read and write clipboard text, start an update through objClass, and
 * compile and run a C# expression in memory. Four IComparer classes sort FileInfo or DirectoryInfo
 * objects by full path or by last write time. z杀死占用文件进程 calls z文件是否被占用 first, then z取占用文件进程, then
 * the optional prompt, and only then kills.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using VelviLin;


namespace CoreSYS
{
    /// <summary>
    /// 操作系统帮助类
    /// </summary>
    public class OS : OSEnvironment
    {
        public static bool isUpdate = false;
        public static string UpdateMsg = "";

        public OS()
        {
        }

        /// <summary>
        ///    抓取调用Process文件占用的文件进程信息
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static ProcessOp z取占用文件进程(string fileName)
        {
            var my = new Process();
            string mat = "";
            //Process.Start()方法启动程序  
            my.StartInfo.FileName = "handle.exe";//设置要启动的应用程序
            // The path is wrapped in quotes so that a path containing spaces reaches handle.exe as
            // a single argument.
            my.StartInfo.Arguments = "\"" + fileName + "\"";//设置命令参数
            my.StartInfo.UseShellExecute = false;//不使用系统外壳程序启动进程
            my.StartInfo.RedirectStandardOutput = true;//重定向输出
            my.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            my.StartInfo.CreateNoWindow = true;//不创建窗口
            my.Start();   //启动程序
            // All of standard output is read before WaitForExit, so the child cannot block on a
            // full output pipe while this thread waits for it to exit.
            mat = my.StandardOutput.ReadToEnd();//得到执行命令后的输出信息
            my.WaitForExit();//等待程序执行完退出进程

            // The raw tool output and the file name go to ProcessOp, whose ps list is what
            // z杀死占用文件进程 goes through.
            return new ProcessOp(mat, fileName);
        }


        /// <summary>
        /// 杀死所有占用文件的进程
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="isShowBox"></param>
        /// <returns></returns>
        public static bool z杀死占用文件进程(string fileName, bool isShowBox = false)
        {
            // True means the caller may go on: it is returned for a missing or unlocked file, for
            // an empty process list, and after the kills. False is returned only when the user
            // declines the prompt.
            if (z文件是否被占用(fileName))
            {
                ProcessOp pop = z取占用文件进程(fileName);
                if (pop.ps.Count == 0)
                {
                    return true;
                }
                // With isShowBox false no prompt is shown, and every listed process is killed
                // straight away.
                if (isShowBox)
                {
                    if (!ShowBox(string.Format("文件 「{0}」 被 进程「{1}」 占用，是否想要杀死进程使其能够正常转盟？", fileName, pop.GetMsg())))
                    {
                        return false;
                    }
                }
                foreach (ProcessDat pt in pop.ps)
                {
                    // If a listed process has already exited, GetProcessById throws, and the
                    // processes after it in the list are not killed.
                    Process.GetProcessById(pt.id).Kill();
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// 文件是否被占用
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool z文件是否被占用(string fileName)
        {
            // A missing file counts as not in use, so the kill method does nothing for it.
            if (!File.Exists(fileName)) return false;
            try
            {
                // FileShare.None makes the open fail while any other handle is open. Because the
                // catch takes every exception, access denied is also reported as occupied.
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                    return false;
                }
            }
            catch
            {
                return true;
            }
        }


        /// <summary>
        /// 复制文本到剪切板
        /// </summary>
        /// <returns></returns>
        public static void SetCopyDat(string txt)
        {
            // The clipboard is cleared first, so only the text format is left on it. WinForms
            // clipboard calls need an STA thread.
            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Text, txt);
        }

        /// <summary>
        /// 获取系统剪切板
        /// </summary>
        /// <returns></returns>
        public static string GetCopyDat()
        {
            // Clipboard.GetText returns an empty string when the clipboard holds no text.
            return Clipboard.GetText(TextDataFormat.Text);
        }


        /// <summary>
        /// 更新当前款软件
        /// </summary>
        public static void Update(string url, Product pro, string dirName, voidFun fun = null, bool isQZ = false)
        {
            // The update starts only when IO.RunOne.IsRun() returns false. The objClass instance
            // is not kept, so its constructor does all the work.
            if (!IO.RunOne.IsRun())
            {
                new objClass(url, pro, dirName, fun, isQZ);
            }
        }

        /// <summary>
        /// C#脚本执行，得到的结果还是一个object型的
        /// </summary>
        /// <param name="exp">要执行的代码</param>
        /// <returns></returns>
        public static string CShapExp(string exp)
        {
            Microsoft.CSharp.CSharpCodeProvider objCSharpCodePrivoder = new Microsoft.CSharp.CSharpCodeProvider();

            System.CodeDom.Compiler.CompilerParameters objCompilerParameters =
                new System.CodeDom.Compiler.CompilerParameters();

            // #$# is replaced by exp exactly as given. For example, "1+2*3" becomes return
            // (1+2*3);, which evaluates to a boxed 7 and is returned as "7".
            string strCode =
@"using System;
  using System.Collections.Generic;
  using System.Text;
  namespace Caculation{
      public class Program
      {public object Expression()
          {
             return (#$#);
          }
      }
  }";

            strCode = strCode.Replace("#$#", exp); //设置要计算的表达式

            // Only mscorlib is referenced, so the expression can use only types from that
            // assembly.
            objCompilerParameters.ReferencedAssemblies.Add("mscorlib.dll");
            objCompilerParameters.GenerateInMemory = true;
            System.CodeDom.Compiler.CompilerResults cr =
                objCSharpCodePrivoder.CompileAssemblyFromSource(objCompilerParameters, strCode);

            // On a compile error only the first error goes to the console. The returned "" looks
            // the same as an expression whose value is an empty string.
            if (cr.Errors.Count > 0)
            {
                System.Console.WriteLine(cr.Errors[0].ToString()); //如果有错误，则把错误信息输出
                return "";
            }

            System.Reflection.Assembly objAssembly = cr.CompiledAssembly;
            Type objType = objAssembly.GetType("Caculation.Program"); //取得该程序集的Caculation.Program类型

            // An instance is created with Activator, and Expression is called on it by reflection
            // with no arguments.
            object obj = objType.InvokeMember("Expression", System.Reflection.BindingFlags.InvokeMethod, null, Activator.CreateInstance(objType), null); //要调用的函数，参数

            return obj.ToString();
        }
    }
    /// <summary>
    /// 按文件名排序
    /// </summary>
    public class MyDateSorterName : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            // A null sorts before any object, and two nulls are equal. A non-null item that is not
            // a FileInfo makes the cast throw.
            if (x == null && y == null) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            FileInfo xx = (FileInfo)x, yy = (FileInfo)y;
            return xx.FullName.CompareTo(yy.FullName);
        }
    }

    /// <summary>
    /// 按日期排序(文件修改日期)
    /// </summary>
    public class MyDateSorterTime : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            if (x == null && y == null) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            FileInfo xx = (FileInfo)x, yy = (FileInfo)y;
            // Ascending order, so the least recently modified file comes first.
            DateTime dt = xx.LastWriteTime;
            return dt.CompareTo(yy.LastWriteTime);
        }
    }
    /// <summary>
    /// Sorts DirectoryInfo objects by full path, with the same null handling as the file comparers.
    /// </summary>
    public class MyDateSorterNamemm : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            if (x == null && y == null) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            DirectoryInfo xx = (DirectoryInfo)x, yy = (DirectoryInfo)y;
            return xx.FullName.CompareTo(yy.FullName);
        }
    }

    /// <summary>
    /// 按日期排序(文件夹修改日期)
    /// </summary>
    public class MyDateSorterTimemm : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            if (x == null && y == null) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            DirectoryInfo xx = (DirectoryInfo)x, yy = (DirectoryInfo)y;
            // Ascending order, so the least recently modified folder comes first.
            return xx.LastWriteTime.CompareTo(yy.LastWriteTime);
        }
    }
}
