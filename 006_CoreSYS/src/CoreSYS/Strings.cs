using System.Configuration;
using System.IO;

namespace CoreSYS
{
    /// <summary>
    /// 在线更新使用的文件名与提示文字
    /// </summary>
    public static class Strings
    {
        static readonly string S = Path.DirectorySeparatorChar.ToString();

        /// <summary> 更新文件的暂存目录，更新完成后删除 </summary>
        public static readonly string Temp_Provider = S + "UpTemp";
        /// <summary> 暂存目录 (下载的文件放在这里, 后接清单里的文件路径) </summary>
        public static readonly string Provider_Temp_Bat_FName = S + "UpTemp" + S;
        /// <summary> 更新清单里文件路径的分隔符 </summary>
        public static readonly string Provider_TxtList = S;
        /// <summary> 下载地址里的分隔符 </summary>
        public static readonly string Provider_Temp_Txt = "/";
        /// <summary> 随程序发布的更新程序 </summary>
        public static readonly string srcMini_FileName = S + "update" + S + "update.exe";
        /// <summary> 复制出来运行的更新程序 </summary>
        public static readonly string exexMini_FileName = S + "update_run.exe";
        /// <summary> 更新程序的参数：{0} 标题，{1} 主程序路径 </summary>
        public const string OpenCmd_Args = "\"{0}\" \"{1}\"";
        public const string OpenCmd_Title = " 在线更新";
        /// <summary> 更新服务器 (更新日志 名称.txt 在其下)：程序配置 appSettings 的 UpdateServer </summary>
        public static string UpdateServer = ConfigurationManager.AppSettings["UpdateServer"] ?? "http://update.example/";
        public const string UpdateOK_Msg = "更新文件已下载完成，下次启动程序时完成更新。";
    }
}
