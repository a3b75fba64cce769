/*
 * Packs files and in-memory byte arrays into ZIP archives with SharpZipLib, optionally
 * password-protected, and extracts them again. The folder and file methods feed a list of paths
 * into one of the ZipFiles/ZipFilesPas writers, which stream each existing file into a fresh
 * archive at compression level 9. ZipByte round-trips a byte array through a temporary zip file on
 * disk, and UnZipByte reads the first entry back out of such an archive in memory. UnZipFile
 * extracts an archive to a folder, skipping any entry whose resolved path would land outside that
 * folder. The archive and extraction methods that return a string report success as an empty
 * string and failure as a message, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using CoreSYS;
namespace LorlaZo .Models
{
    /// <summary>
    /// Every member is static and no state is shared between calls, so the methods can be called in
    /// any order.
    /// </summary>
    public static class ZipOp
    {
        /// <summary>
        /// 压缩一个文件夹
        /// </summary>
        /// <param name="dirPath">文件夹除了后缀是‘\’要如何表示</param>
        /// <param name="outZipFile"></param>
        /// <returns></returns>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ZipDir(string dirPath,string outZipFile) //  压缩文件夹
        {
             
            // A null path is not caught here, but Directory.Exists returns false for null, so it
            // gets the invalid-folder message instead.
            if (dirPath == string.Empty) return "Dir 不可设为空";
              
            if (!Directory.Exists(dirPath)) return "无效的文件夹";
              
            // Only one trailing backslash is removed, e.g. "C:\data\" becomes "C:\data", so the
            // default archive below is "C:\data.zip" beside the folder rather than ".zip" inside
            // it.
            if (dirPath.EndsWith("\\"))
                dirPath = dirPath.Substring(0, dirPath.Length - 1);
              
            if (outZipFile == string.Empty)
                outZipFile = dirPath + ".zip";
              
            // GetFiles without a search option lists only files directly in the folder, so
            // subfolders and their contents are not archived.
            string[] filenames = Directory.GetFiles(dirPath);

            return ZipFiles(outZipFile, filenames);
             
        }
        /// <summary>
        /// 压缩dir
        /// </summary>
        /// <param name="dirPath"></param>
        /// <param name="outZipFile"></param>
        /// <returns></returns>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ZipDirPas(string password,string codeDir, string outZipFile) //  压缩文件夹
        {
             
            if (codeDir == string.Empty) return "Dir 不可设为空";
              
            if (!Directory.Exists(codeDir)) return "无效的文件夹";
              
            // Same trimming as ZipDir, so the default archive name sits next to the folder.
            if (codeDir.EndsWith("\\"))
                codeDir = codeDir.Substring(0, codeDir.Length - 1);
              
            if (outZipFile == string.Empty)
                outZipFile = codeDir + ".zip";
              
            string[] filenames = Directory.GetFiles(codeDir); 
            // An empty parFile makes ZipFilesPas name each entry by its bare file name, giving a
            // flat archive.
            return ZipOp.ZipFilesPas(password,outZipFile, "", filenames);
             
        }
        /// <summary>  
        /// 读取Stream到二进制数组中。  
        /// </summary>  
        /// <param name="stm">要读取的流</param>  
        /// <returns></returns>  
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static byte[] StreamToBytes(Stream stm)
        {
             
            byte[] data = null;
              
            // The buffer is sized from the whole stream length, but a single Read starts at the
            // current position, so the stream is expected to be at its start.
            data = new byte[stm.Length];
              
            stm.Read(data, 0, data.Length);
              
            // Rewinding afterwards lets the caller read the same stream again.
            stm.Seek(0, SeekOrigin.Begin);
              
            return data;
             
        }
        /// <summary>  
        /// 转换bytes 到流  
        /// </summary>  
        /// <param name="bys"></param>  
        /// <returns></returns>  
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Stream BytesToStream(byte[] bys)
		{
             
		    return new System.IO.MemoryStream(bys);
             
		}
        
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string BytesToString(byte[] data)
        {
             
            // Encoding.Unicode is UTF-16 little-endian, so this only reverses bytes produced by
            // StringToBytes or another UTF-16 source.
            return System.Text.Encoding.Unicode.GetString(data, 0, data.Length);
             
        }
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] StringToBytes(S s)
        {
             
            // The argument is cast to string and encoded as UTF-16 little-endian, matching
            // BytesToString.
            return System.Text.Encoding.Unicode.GetBytes((string)s);
             
        }

        /// <summary>
        /// 将字节数组写入压缩文件内.
        /// </summary>
        private static void memoryToZip(byte[] bt, string zipFileName, string zipEntryName)
        {
             
            try
            {
                // OpenOrCreate does not truncate an existing file; ZipByte always passes a new
                // GUID-based name, so the file starts empty.
                using (FileStream zipFile =
                    new FileStream(zipFileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    ZipOutputStream zipOutput =
                        new ZipOutputStream(zipFile);
                    zipOutput.SetLevel(9);
                    // Only the file-name part of zipEntryName is kept, so any folders in it do not
                    // appear inside the archive.
                    ZipEntry ze = new ZipEntry(Path.GetFileName(zipEntryName));
                    zipOutput.PutNextEntry(ze);

                    zipOutput.Write(bt, 0, bt.Length);
                    // Closing the zip stream writes the central directory before the using block
                    // disposes the file.
                    zipOutput.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
             
        }


        /// <summary>
        /// 从某个文件读取出字节数组.
        /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static byte[] getDataFromFile(string fileName)
        {
             
            using (FileStream fstr_in = new FileStream(fileName,
                FileMode.Open, FileAccess.Read))
            {
                try
                {
                    // A single Read of the full length fills the array; any exception during it
                    // makes the method return null instead of throwing.
                    byte[] bt = new byte[fstr_in.Length];
                    fstr_in.Read(bt, 0, (int)fstr_in.Length);
                    return bt;
                }
                catch (Exception ex)
                {
                    return null;
                }
                finally
                {
                    if (fstr_in != null)
                        fstr_in.Close();
                }
            }
             
        }

        /// <summary>
        /// 压缩字节数组
        /// </summary>
        /// <param name="bytes">字节数组</param>
        /// <param name="filename">字节数组的文件名</param>
        /// <returns>压缩字节</returns>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] ZipByte(byte[] bytes, string filename = "1.txt")
        {
             
            // Builds a unique temporary path such as "<run dir><separator>cacheFile<guid>.zip" so
            // concurrent calls do not share a file.
            string filename2 = OSEnvironment.RunPath_Dir
            () + OSEnvironment.PathSeparator() + $"cacheFile{System.Guid.NewGuid().ToString()}.zip";
            byte[] ret;
            
            OSEnvironment.CreateDirectory(
            
            OSEnvironment.GetDir(filename2) 
            
            );

            // The order matters: write the archive, read the whole file back, then delete it, so
            // the returned bytes are a complete zip file containing one entry named after
            // filename.
            memoryToZip(bytes, filename2, filename);

            ret = getDataFromFile(filename2);

            File.Delete(filename2);


            return ret;
             
        }

        /// <summary>
        /// 解压缩字节数组
        /// </summary>
        /// <param name="bytes">压缩后的字节数组</param>
        /// <returns>返回解压后的字节数组</returns>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] UnZipByte(byte[] bytes)
        {
             
            // The byte array is wrapped in a memory stream so SharpZipLib can parse it as an
            // archive.
            Stream stream =
                ZipOp.BytesToStream(bytes);

            ZipInputStream zipInputStream = null;

            try
            {
                //实例化一个压缩文档  
                zipInputStream = new ZipInputStream(stream);
                //定义一个储存空间  
                ZipEntry nextEntry;
                byte[] ret = null;



                // If the archive has no entries the loop never runs and null is returned.
                while ((nextEntry = zipInputStream.GetNextEntry()) != null)
                {
                    //定义一个储存空间  
                    var bt = new byte[4096];
                    var ms = new MemoryStream();
                    int n;
                    //读处压缩文档里的数据,并填充到储存空间里  
                    while ((n = zipInputStream.Read(bt, 0, bt.Length)) > 0) ms.Write(bt, 0, n);
                    ret = ms.ToArray();
                    // Only the first entry is read; any later entries in the archive are ignored.
                    break;


                }

                return ret;
            }
            finally
            {

                //关掉压缩文档  
                if (zipInputStream != null) zipInputStream.Close();
            }

             
        }
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="outZipFile">输出的文件名</param>
        /// <param name="codeFiles">所压缩的文件,包括路径</param>
        /// <returns></returns>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ZipFiles(string outZipFile, params string[] codeFiles)
        {
             
            // A null array from a caller would throw here, outside the try block, rather than
            // return a message.
            if (codeFiles.Length == 0)
            {
                return "没有要压缩的文件";
            }

            string[] sourceFiles = codeFiles;
            try
            {
                // Any existing archive at the target path is removed first, so the result contains
                // only the files passed in this call.
                if (File.Exists(outZipFile))
                {
                    File.Delete(outZipFile);
                }


                using (ZipOutputStream zipOutput = new ZipOutputStream(File.Create(outZipFile)))
                {
                    zipOutput.SetLevel(9);
                    byte[] data = new byte[4096];
                    foreach (string sourceFile in sourceFiles)
                    {
                        // Paths that do not exist are skipped silently, so the result can be an
                        // empty archive that still reports success.
                        if (File.Exists(sourceFile))
                        {

                            // Entries use only the file name, so two sources with the same name in
                            // different folders produce two entries with the same name.
                            ZipEntry ze = new ZipEntry(Path.GetFileName(sourceFile));
                            // The entry timestamp is the time of zipping, not the source file's
                            // last-write time.
                            ze.DateTime = DateTime.Now;
                            zipOutput.PutNextEntry(ze);

                            int len;
                            using (FileStream fileStream = File.OpenRead(sourceFile))
                            {
                                // The do-while also performs one final Write with length 0 after
                                // the last chunk, which adds no data.
                                do
                                {
                                    len = fileStream.Read(data, 0, data.Length);
                                    zipOutput.Write(data, 0, len);
                                }
                                while (len > 0);
                            }
                        }
                    }
                    zipOutput.Finish();
                    zipOutput.Close();

                }

            }
            catch (Exception e)
            {

                // Any I/O or zip error is turned into its message, and a partly written archive
                // may remain on disk.
                return e.Message;

            }
            return "";
             
        }
        /// <summary>
        /// 压缩文件，带密码。
        /// </summary>
        /// <param name="outZipFile"></param>
        /// <param name="codeFiles"></param>
        /// <returns></returns>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ZipFilesPas(string password, string outZipFile, string parFile, params string[] codeFiles)
        {
             
            if (codeFiles.Length == 0)
            {
                return "没有要压缩的文件";
            }

            string[] sourceFiles = codeFiles;
            try
            {
                if (File.Exists(outZipFile))
                {
                    File.Delete(outZipFile);
                }


                using (ZipOutputStream zipOutput = new ZipOutputStream(File.Create(outZipFile)))
                {
                    // The password is set before the first PutNextEntry so that it applies to
                    // every entry written after it.
                    zipOutput.Password = password;
                    zipOutput.SetLevel(9);
                    byte[] data = new byte[4096];
                    foreach (string sourceFile in sourceFiles)
                    {
                        if (File.Exists(sourceFile))
                        {
                            ZipEntry ze = null;
                            // With a parent folder, the entry keeps the relative path: parFile
                            // "C:\src" and file "C:\src\a\b.txt" give Substring(7, 7) = "a\b.txt".
                            // The file path is assumed to start with parFile plus one separator.
                            if (parFile == "") ze = new ZipEntry(Path.GetFileName(sourceFile));
                            else ze = new ZipEntry(sourceFile.Substring(parFile.Length + 1, sourceFile.Length - parFile.Length - 1));
                            ze.DateTime = DateTime.Now;
                            zipOutput.PutNextEntry(ze);

                            int len;
                            using (FileStream fileStream = File.OpenRead(sourceFile))
                            {
                                do
                                {
                                    len = fileStream.Read(data, 0, data.Length);
                                    zipOutput.Write(data, 0, len);
                                }
                                while (len > 0);
                            }
                        }
                    }
                    zipOutput.Finish();
                    zipOutput.Close();

                }

            }
            catch (Exception e)
            {

                return e.Message;

            }
            return "";
             
        }

        /// <summary>
        /// 压缩中的文件以二维数组分组为，首字母为原子组，后几位为其依赖。
        /// </summary>
        /// <param name="outZipFile"></param>
        /// <param name="files"></param>
        /// <returns></returns>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static  string ZipFilesPas(string password, string outZipFile, List<List<string>> files)
        {
             
            // Counts paths across all groups, so a list of empty groups is rejected just like an
            // empty list.
            int count = 0;

            foreach (var item in files)
            {
                count += item.Count;
            }
            if (count == 0)
            {
                return "没有要压缩的文件";
            }




            try
            {
                if (File.Exists(outZipFile))
                {
                    File.Delete(outZipFile);
                }


                using (ZipOutputStream zipOutput = new ZipOutputStream(File.Create(outZipFile)))
                {
                    zipOutput.Password = password;
                    zipOutput.SetLevel(9);
                    byte[] data = new byte[4096];

                    // i numbers the groups and j the files within a group, both starting at 1 and
                    // both advancing even for missing files, so numbering follows input positions.
                    int i = 0;
                    foreach (var item2 in files)
                    {
                        i++;
                        int j = 0;
                        foreach (var item in item2)
                        {
                            j++;
                            var sourceFile = item;
                            if (File.Exists(sourceFile))
                            {



                                // Entries are stored under "group/position/", e.g. the first file
                                // of the second group goes under "2/1/" followed by the name
                                // OSEnvironment.GetDirName gives for its path.
                                ZipEntry ze = new ZipEntry(i.ToString() + "/" + j.ToString() + "/" + OSEnvironment.GetDirName(sourceFile));

                                ze.DateTime = DateTime.Now;
                                zipOutput.PutNextEntry(ze);

                                int len;
                                using (FileStream fileStream = File.OpenRead(sourceFile))
                                {
                                    do
                                    {
                                        len = fileStream.Read(data, 0, data.Length);
                                        zipOutput.Write(data, 0, len);
                                    }
                                    while (len > 0);
                                }
                            }
                        }



                    }
                    zipOutput.Finish();
                    zipOutput.Close();

                }

            }
            catch (Exception e)
            {

                return e.Message;

            }
            return "";
             
        }
        /// <summary>
        /// 解压文件。
        /// </summary>
        /// <param name="zipFile">需要解压的文件的路径</param>
        /// <param name="unZipDir">完整解压到的路径</param>
        /// <param name="password">密码。</param>
        /// <returns></returns>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string UnZipFile(string zipFile, string unZipDir, string password = "")
        {
             
            // Null is not caught here; File.Exists returns false for null, giving the
            // file-not-found message.
            if (zipFile == string.Empty)
            {
                return "压缩文件不可为空";
            }

            if (!File.Exists(zipFile))
            {
                return "文件不存在";
            }

            // The default folder replaces the archive's file name with the name minus its
            // extension, e.g. "D:\pkg\a.zip" extracts into "D:\pkg\a".
            if (unZipDir == string.Empty)
                unZipDir = zipFile.Replace(Path.GetFileName(zipFile), Path.GetFileNameWithoutExtension(zipFile));
            // The later paths are built by plain concatenation, so the folder must end in a
            // separator.
            if (!unZipDir.EndsWith(OSEnvironment.PathSeparator()))
            {
                unZipDir += OSEnvironment.PathSeparator();
}


            if (!Directory.Exists(unZipDir))
            {
                Directory.CreateDirectory(unZipDir);
            }

            try
            {
                // The resolved base folder is what every entry path is checked against in
                // IsInsideDir.
                string baseDir = Path.GetFullPath(unZipDir);
                using (ZipInputStream zipInput = new ZipInputStream(File.OpenRead(zipFile)))
                {
                    zipInput.Password = password;
                    ZipEntry ze;
                    while ((ze = zipInput.GetNextEntry()) != null)
                    {
                        // directoryName is the folder part of the entry name and DirName the file
                        // part; an entry that is only a folder has an empty file part.
                        string directoryName = Path.GetDirectoryName(ze.Name);

                        string DirName = Path.GetFileName(ze.Name);
                        if (directoryName.Length > 0)
                        {
                            // Folders that would resolve outside the target are skipped together
                            // with this entry.
                            if (!IsInsideDir(baseDir, unZipDir + directoryName))
                                continue;
                            Directory.CreateDirectory(unZipDir + directoryName);
                        }
                        if (!directoryName.EndsWith("\\"))
                            directoryName += "\\";
                        // Entries that are only folders are done at this point; only file entries
                        // are written.
                        if (DirName != String.Empty)
                        {
                            var filename = ze.Name;
                            // Names containing ".\" are stripped of it and then given a GUID
                            // prefix, e.g. ".\a.txt" becomes "<guid>a.txt".
                            filename = filename.Replace(".\\", "");
                            if (filename != ze.Name)
                                filename = Guid.NewGuid().ToString() + filename;
                            // The final file path is checked again, because the name may differ
                            // from the folder checked above.
                            if (!IsInsideDir(baseDir, unZipDir + filename))
                                continue;
                            // File.Create overwrites any existing file with the same name in the
                            // target folder.
                            using (FileStream unZipFileStream = File.Create(unZipDir + filename))
                            {
                                int chunkSize = 2048;
                                byte[] data = new byte[2048];
                                // The loop ends after Read returns 0 at the end of the entry; that
                                // last Write of 0 bytes adds nothing.
                                while (chunkSize > 0)
                                {
                                    chunkSize = zipInput.Read(data, 0, data.Length);
                                    unZipFileStream.Write(data, 0, chunkSize);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {

                // A wrong password or a corrupt archive ends extraction here, and files already
                // written stay in place.
                return e.Message;
            }
            return "";
             
        }

        /// <summary>
        /// Returns true when path resolves to baseDir itself or something below it. Both sides end
        /// in a separator before comparing, so with base "C:\out" a path "C:\outside\x" gives
        /// "C:\outside\x\", which does not start with "C:\out\" and is rejected.
        /// </summary>
        private static bool IsInsideDir(string baseDir, string path)
        {
            string sep = OSEnvironment.PathSeparator();
            string root = baseDir.EndsWith(sep) ? baseDir : baseDir + sep;
            string full = Path.GetFullPath(path);
            if (!full.EndsWith(sep))
                full += sep;
            // The comparison ignores case, so differences only in letter case still count as
            // inside.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }


    }


}
