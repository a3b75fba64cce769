/*
 * Runs a self-update that spans several program starts, with its state kept in an UpTimeLog. The
 * constructor reads the log and takes one of three paths. It finishes a completed binary update,
 * or launches a copied helper program once files are staged, or starts a background check. The
 * check runs on the day's first start, while an update is pending, or when noKill is set. That
 * thread fetches the server XML list in UpHasError and collects entries whose local file is
 * missing or has a different MD5. UpDetailed downloads those into the staging folder and calls
 * UpHasError again, which sets isUpdateOK once no staged copy still needs a download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BaseLib;
using CoreNet;
using CoreSYS;
using CoreSYS.UpSoft;
using UpServer;
using VelviLin;
using Time = update.Time;

namespace CoreSYS
{
    class objClass
    {
        public string UpHttp;
        UpTimeLog log;
        CoreNet.HttpClient skWeb_c;
        /// <summary>
        /// Filled by UpHasError with entries whose staged copy still needs downloading; UpDetailed
        /// reads it, so it is only meaningful after UpHasError returned true.
        /// </summary>
        UpXML localXml;

        /// <summary>
        /// 在线更新构造函数
        /// </summary>
        /// <param name="httpUrl">更新文件路径 </param>
        /// <param name="p">当前产品 </param>
        /// <param name="logAssemblies"> 日志额外声明框架程序集 </param>
        /// <param name="act"> 更新完成后额外执行的程序 </param>
        /// <param name="noKill"> 为true时 每次启动都检查更新 </param>
        public objClass(string httpUrl, Product p, string logAssemblies, OS.voidFun act = null, bool noKill = false)
        {
            UpHttp = httpUrl;
            log = UpTimeLog.Read();
            Time now = new Time(DateTime.Now);
            // All three flags are cleared together so the next start falls back to the daily
            // check.
            if (log.isUpdateOKOK)
            { //如果更新了二进制文件
                log.isUpdateOKOK = false;
                log.isUpdateOK = false;
                log.isUpdate = false;
                log.time = new Time(DateTime.Now);
                log.Save();
                try
                {
                    Directory.Delete(OSEnvironment.RunPath_Dir() + Strings.Temp_Provider, true);
                }
                catch (Exception)
                {
                }
                UpdateFormMsg up = new UpdateFormMsg(logAssemblies);
                up.Show();
                return;
            }

            if (log.isUpdateOK)  //如果更新文件成功
            {
                string srcDir = OSEnvironment.RunPath_Dir() + CoreSYS.Strings.srcMini_FileName;
                string exexMini = OSEnvironment.RunPath_Dir() + CoreSYS.Strings.exexMini_FileName;
                // The helper runs from a copy of the source file; afterwards either act runs and
                // the constructor returns, or the process exits with code 1.
                File.Copy(srcDir, exexMini, true);
                OSEnvironment.OpenCmd(exexMini, string.Format(Strings.OpenCmd_Args, p.TitleText + Strings.OpenCmd_Title, p.path));
                if (act != null)
                {
                    act();
                    return;
                }
                Environment.Exit(1);
                return;
            }

            //如果今天没有检查过 或者更新还没完成
            if (log.time.timeTextDay() != now.timeTextDay() || log.isUpdate || noKill)
                UpdateCMD();
        }

        /// <summary>
        /// 更新时 另开线程 检查并下载更新文件
        /// </summary>
        private void UpdateCMD()
        {
            OS.isUpdate = true;
            Thread thread = new Thread(UpdateThread);
            // A background thread does not keep the process alive when the main program exits.
            thread.IsBackground = true;
            thread.Start();
        }

        private void UpdateThread()
        {
            bool hasUpdate = UpHasError();
            if (hasUpdate)
                UpDetailed();
        }

        /// <summary>
        /// 比对服务器文件清单 返回是否还有文件需要下载
        /// </summary>
        public bool UpHasError()
        {
            skWeb_c = new CoreNet.HttpClient();
            string xmlStr = skWeb_c.Get_txt(UpHttp, true); //返回最新的XML文本
            UpXML upXML = XmlIO<UpXML>.XmlToObjText(xmlStr);//实例化最新XML
            // When the list has no entries, the check time is not saved, so the daily check runs
            // again on the next start.
            if (upXML.upList == null)
                return false;

            log.time = new Time(DateTime.Now);
            log.Save();

            UpXML _upXML = new UpXML();
            _upXML.upList = new List<UpStruct>(); //空表
            string runDir = OSEnvironment.RunPath_Dir() + Strings.Provider_TxtList;
            string stageDir = OSEnvironment.RunPath_Dir() + Strings.Provider_Temp_Bat_FName;
            foreach (UpStruct up in upXML.upList)
            {
                if (string.IsNullOrEmpty(up.FilePath))
                    continue;
                string fileP = runDir + up.FilePath;
                // Entries whose resolved live or staged path falls outside the run folder are
                // skipped.
                if (!IsUnderRunPath(fileP) || !IsUnderRunPath(stageDir + up.FilePath))
                    continue;
                if (Download_md5Check(up.FileMd5, fileP) == true)
                    _upXML.upList.Add(up);
            }

            if (_upXML.upList.Count == 0)
                return false;

            // isUpdate stays set until the binary update completes, so every start in between
            // repeats the check.
            log.isUpdate = true;
            log.Save();

            #region 检查更新备份文件是否有效
            localXml = new UpXML();
            localXml.upList = new List<UpStruct>();
            string exeDir = OSEnvironment.RunPath_Dir() + Strings.Provider_Temp_Bat_FName;

            string lastBat;
            foreach (UpStruct up in _upXML.upList)
            {
                lastBat = exeDir + up.FilePath;

                if (Download_md5Check(up.FileMd5, lastBat) == true)
                    localXml.upList.Add(up);
            }
            #endregion

            // Any staged file still missing or mismatched means downloads are needed; otherwise
            // the log is marked so the next start launches the helper.
            if (localXml.upList.Count != 0)
                return true;

            log.isUpdateOK = true;
            log.Save();
            MessageBox.Show(Strings.UpdateOK_Msg);
            return false;
        }

        public void UpDetailed()
        {
            int refreshCmd = 0;
            foreach (UpStruct up in localXml.upList)
            {
                string alltxt = up.FilePath.Replace(Strings.Provider_TxtList, Strings.Provider_Temp_Txt);

                OS.UpdateMsg = string.Format("更新文件数量{0}", localXml.upList.Count - refreshCmd);

                // The URL is the list URL minus its last four characters, such as a trailing
                // ".xml", plus the temp folder and the entry path with the list folder swapped for
                // the temp folder.
                string d = UpHttp.Substring(0, UpHttp.Length - 4) + Strings.Provider_Temp_Txt + alltxt;
                string s = OSEnvironment.RunPath_Dir() + Strings.Provider_Temp_Bat_FName + up.FilePath;

                // A failed Get_File is retried at once with no limit, and a finished download is
                // fetched again until its MD5 matches. refreshCmd counts downloads rather than
                // files, so the shown count can drop by more than one per file.
                do
                {
                    while (!skWeb_c.Get_File(d, s))
                    {
                        OSEnvironment.DebugOut("下载失败" + s);
                    }
                    refreshCmd++;
                } while (Download_md5Check(up.FileMd5, s));
            }

            // Running the comparison again sets isUpdateOK once all staged files match.
            UpHasError();
        }

        private static bool IsUnderRunPath(string path)
        {
            try
            {
                // The root gets exactly one trailing separator, so with root C:\app a path
                // C:\app\a.dll passes but C:\app2\a.dll fails; paths that GetFullPath rejects
                // return false.
                string root = Path.GetFullPath(OSEnvironment.RunPath_Dir()).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool Download_md5Check(string md5Str, string path)
        {
            // True means the file must be downloaded: it is missing, or its MD5 text differs from
            // the expected string in a case-sensitive comparison.
            if (File.Exists(path) == false)
                return true;

            if (md5.md5_hash(path) != md5Str)
                return true;
            return false;
        }

    }
}
