using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CoreSYS
{
    /// <summary> 占用文件的进程 </summary>
    public class ProcessDat
    {
        public int id;
        public string name;
    }

    /// <summary>
    /// 从 handle.exe 的输出中取出占用文件的进程 (每行 "名称 pid: 编号 type: 类型 句柄: 路径")
    /// </summary>
    public class ProcessOp
    {
        public List<ProcessDat> ps = new List<ProcessDat>();
        public string fileName;

        public ProcessOp(string handleText, string fileName)
        {
            this.fileName = fileName;
            foreach (Match m in Regex.Matches(handleText, @"^(.+?)\s+pid:\s*(\d+)", RegexOptions.Multiline))
            {
                int id = int.Parse(m.Groups[2].Value);
                if (!ps.Exists(p => p.id == id))
                {
                    ps.Add(new ProcessDat { id = id, name = m.Groups[1].Value.Trim() });
                }
            }
        }

        /// <summary> 进程列表文字，如 "excel.exe(1234)、word.exe(88)" </summary>
        public string GetMsg()
        {
            return string.Join("、", ps.ConvertAll(p => string.Format("{0}({1})", p.name, p.id)));
        }
    }
}
