/*
 * Compiles a C# script held as text with CSScript and reports problems as CompileDat records. It
 * then loads the compiled assembly through AsmHelper and invokes one method in it. Com must run
 * first. It checks that the marker "脚本"+key and the tag "脚本标记" exist in that order, compiles the
 * text, and keeps the assembly path in code3 on success or clears it on failure. Load replaces any
 * earlier helper with one built from code3. Run calls the script through that helper. z代码是否相同
 * separately compares two scripts while ignoring layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSScriptLibrary; 
 
namespace Sky.Script
{
    /// <summary>
    /// One compile or tag-check problem; compiler errors carry their reported row and column, while
    /// tag-check errors use row 0 or a newline count and column 0 or -1.
    /// </summary>
    public class CompileDat
    {
        public string lineCode;//错误行代码
        public int row; //错误代码在脚本的行
        public int column;// 错误代码在脚本的列
        public string msg;  //错误内容
        public object tag; //错误其他信息   

        public CompileDat()
            : base()
        {

        }
    }
    public class CP
    {
        public AsmHelper asm;
        public string code;
        string code1;
        string code2;
        string key;
        string code3;
        string csCode;

        /// <summary>
        /// Both strings are reduced by get删除注释 first, so "a = 1;\r\n" and "a=1;" compare equal.
        /// </summary>
        public static bool z代码是否相同(string code1, string code2)
        {

            string s1 = get删除注释(code1);
            string s2 = get删除注释(code2);

            if (s1.Length != s2.Length)
            {
                return false;
            }
            for (int i = 0; i < s1.Length; i++)
            {
                if (s1[i] != s2[i])
                {
                    return false;
                }
            }

            return true;
        }
        static string get删除注释(string code)
        {
            // Only the "//" characters are removed, not the text after them, so "x//y" becomes
            // "xy".
            code = code.Replace("//", "");
            code = code.Replace(" ", "");
            code = code.Replace(" ", "");
            code = code.Replace("\r", "");
            code = code.Replace("\t", "");
            code = code.Replace("\n", "");
            return code;
        }
         
          
        /// <summary>
        /// 建议编程
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        static public CP Create修改(string code)
        {
            // With key "修改" the script must contain the marker "脚本修改", and Run invokes cs.脚本修改.修改.
            return new CP(code, "return 修改(ref code);", "@\"control(修改);", "修改");
        }
        /// <summary>
        /// 建议抽取
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        static public CP Create提取(string code)
        {
            return new CP(code, "return 提取(ref code);", "/*脚本参数赋值*/", "提取");
        }

        public CP(string code, string com1, string com2,string key="脚本")
        {
            this.code = code;
            code1 = com1;
            code2 = com2;
            this.key = key;
            code3 = "";
        }
        /// <summary>
        /// Counts '\n' characters, so three lines without a trailing newline give 2.
        /// </summary>
        public int GetRowCount()
        {
            int j=0;
            for (int i = 0; i < code.Length; i++)
            {
                if (code[i] == '\n') { j++; }
            }
            return j;
        }  
        /// <summary>
        /// Returns an empty list only when both the marker "脚本"+key and "脚本标记" appear, with the
        /// marker first. Otherwise it returns exactly one error.
        /// </summary>
        List<CompileDat> CodeTag()
        {  
            List<CompileDat> dats = new List<CompileDat>();
            int ri = code.IndexOf("脚本"+key);
            if (ri == -1)
            {
                dats.Add(new CompileDat() { column = 0, row = 0, msg = "非法脚本：脚本必须用脚本" + key+"标识"});
                return dats;
            }
            int ri1 = code.IndexOf("脚本标记");
            if (ri1 == -1)
            {
                dats.Add(new CompileDat() { column = 0, row = 0, msg = "非法脚本：必须使用脚本" + key + "标签"});
                return dats;
            }
            if (ri1 < ri)
            {
                int z = 0;
                // Counts newlines up to and including the tag's start, giving a zero-based row: a
                // tag on the third line gives row 2.
                for (int i = 0; i <= ri1; i++)
                {
                    if (code[i] == '\n')
                    {
                        z++;
                    }
                }
                dats.Add(new CompileDat() { column = -1, row = z, msg = "非法脚本：脚本标识必须在标签之前" });
                return dats;
            }
            return dats;
        }

        /// <summary>
        /// Returns the index of the first '{' after the marker, -1 without a marker, or code.Length
        /// if no '{' follows.
        /// </summary>
        int GetIndexOfScript()
        {
            //取得 标签时  脚本开始的位置
            string tag = "脚本" + key;
            int index = code.IndexOf(tag);
            if (index == -1)
            {
                return index;
            }
            index += tag.Length;
            for (; index < code.Length; index++)
            {
                if (code[index] == '{')
                {
                    break;
                }
            }
            return index;
        }

        public List<CompileDat> Com()
        {
            List<CompileDat> dats = CodeTag();
            if (dats.Count != 0)
            {
                return dats;
            }
            int rowCount = GetRowCount();
            int col = GetIndexOfScript();

            try
            { 
                // If no '{' follows the marker, col equals code.Length and this Substring throws.
                // The catch then returns an empty list with code3 cleared.
                string codeTest1 = code.Substring(0, col + 1);
                // Nothing is put in after the '{' following the marker: the generated statements (a stray
                // '{', then code1 and code2 twice, code1 a return) made every script fail to compile.
                string codeTest2 = "";
                string codeTest3 = code.Substring(col + 1, code.Length-col-1);
                csCode = codeTest1 + codeTest2 + codeTest3;
                 

                // An empty dats list returned from here means success, and code3 then holds the
                // compiled assembly's path for Load.
                code3 = CSScript.CompileCode(csCode, null, false);
            }
            catch (Exception er)
            {
                string e = er.Message;
                e = e.Replace("\r", "");
                List<string> wz = e.Split('\n').ToList();
                for (int i = 0; i < wz.Count; i++)
                {
                    var d = wz[i];
                    // Compiler messages "file(row,col): error CSnnnn: text" are split after the
                    // position: only lines yielding exactly two parts become errors, and the row and
                    // column are read from the first "(row,col" pair.
                    d = d.Replace("): error ", "ж");
                    var ds = d.Split('ж');
                    if (ds.Length == 2)
                    {
                        // Example: "x.cs(12,5): error CS1002: ; expected" becomes "x.cs(12,5" and
                        // "CS1002: ; expected", giving row 12, column 5 and that message.
                        var d1 = ds[0].Split('(')[1];

                        var d2 = d1.Split(',');
                        int row = int.Parse(d2[0]);
                        int column = int.Parse(d2[1]);

                        string msg = ds[1];
                        dats.Add(new CompileDat() { column = column, row = row, msg = msg });
                    }
                }
                // Clearing code3 makes a later Load return false without touching the current
                // helper.
                code3 = "";
            }
            return dats;
        }   
        /// <summary>
        /// Shared by all instances, so each AsmHelper gets a distinct name such as "hi0", then
        /// "hi1".
        /// </summary>
        static int loadCount = 0;
        public bool Load()
        {
             
            // Load fails until Com has compiled successfully.
            if (code3 == "")
            {
                return false;
            }
            try
            {
                // The previous helper is disposed first, so each instance holds at most one loaded
                // assembly.
                UnLoad();
                helper = new AsmHelper(code3, "hi" + loadCount, true);
                {

                    loadCount++;
                }

                return true;
            }
            catch (Exception er)
            {
                // With helper null, Run returns its compile-error text instead of invoking.
                helper = null;
                return false;
            }   
        }
        private AsmHelper helper = null;
        public void UnLoad(){ if (helper != null) { helper.Dispose(); } helper = null; }
        /// <summary>
        /// Returns an empty string on success, the exception message if the call throws, or a fixed
        /// message when nothing is loaded; the invoked method's return value is discarded.
        /// </summary>
        public string Run(params object[] objs)
        {
            if (helper == null)
            {
                return "脚本编译错误未能执行";
            }
            try
            {
                // The script's class is named by its marker ("脚本" + key), its method by the key.
                helper.Invoke("cs.脚本" + key + "." + key,  objs); 
                return "";
            }
            catch (Exception er)
            {
                return er.Message;
            }
        }
 
    }
}
