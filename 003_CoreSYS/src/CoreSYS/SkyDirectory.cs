/*
 * Builds an in-memory tree of a directory and all its subdirectories when constructed, then offers
 * walks over that tree. The constructor calls addfile, which lists files and subdirectories
 * through OSEnvironment and builds a child SkyDirectory for each subdirectory. The running
 * counters and the stop flag are passed by ref through the whole recursion. After the scan,
 * ForDirectory, GetFileList and GetFileCout walk the stored lists, and GetTreeNode turns the tree
 * into WinForms TreeNodes, with optional callbacks that can edit or drop each node.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CoreSYS
{
    public class SkyDirectory
    {
        /// <summary> 本目录里的文件 </summary>
        public List<FileDat> fileList = new List<FileDat>();
        /// <summary> 本目录里的子目录 </summary>
        public List<SkyDirectory> dirList = new List<SkyDirectory>();
        /// <summary> 此目录信息 </summary>
        public FileDat directory;  //此目录信息
        /// <summary> 文件枚举方法，当遍历到文件时这个方法将被调用 </summary>
        /// <param name="fileList">整个目录的文件集合</param>
        /// <param name="directory">表示当前文件所在的目录</param>
        public delegate void ForLIst(List<FileDat> fileList, FileDat directory);
        /// <summary>
        /// Set by the public GetTreeNode and read throughout its recursive helper; null means every
        /// node is kept.
        /// </summary>
        private dirCpu dirCpuNode = null;
        private fileCpu fileCpuNode = null;
        /// <summary> 最大文件处理阀值 超过此值以后将会提示 </summary>
        private int maxFileNum = 5000;
        /// <summary> 最大文件夹处理阀值 超过此值以后将会提示 </summary>
        private int maxDir = 500;
        /// <summary> 当前目录里文件图片 </summary>
        private int fileImg;
        /// <summary> 当前目录里目录图片 </summary>
        private int dirImg;
        /// <summary> 查找目录 并处理 遍历整个目录树 这个方法将被调用 </summary>
        /// <param name="tn">当前树节点 - 一个SkyDirectory的实例</param>
        /// <param name="dir">就是当前树节点</param>
        /// <returns>返回值确定是否添加之前的TreeNode 返回false 则不添加 </returns>
        public delegate bool dirCpu(TreeNode tn, SkyDirectory dir);
        /// <summary> 查找文件 并处理 遍历整个目录树 这个方法将被调用 </summary>
        /// <param name="tn">当前树节点 - 一个FileDat的实例</param>
        /// <param name="file">就是当前树节点</param>
        /// <returns>返回值确定是否添加之前的TreeNode 返回false 则不添加 </returns>
        public delegate bool fileCpu(TreeNode tn, FileDat file);

        /// <summary> 空构造 </summary>
        public SkyDirectory() { }

        /// <summary> 初始化构造 构造一个以Directory为基础路径的SkyDirectory实例 </summary>
        /// <param name="Directory">基础路径</param>
        /// <param name="isAll">确定是否列举所有目录 如果为否 程序将只枚举kzm为kzm的文件，否则列举所有的文件</param>
        /// <param name="kzm">确定文件该枚举的文件类型</param>
        /// <param name="sortType">文件枚举排序 - 按照附加数据进行排除</param>
        public SkyDirectory(string Directory, bool isAll, string kzm, SortType sortType)
        {
            directory = new FileDat(Directory);
            // fNum and dNum count entries since the last prompt and trigger it, fCout and dCout
            // keep the totals shown in it, and isExit, once set, stops every pending level.
            int fNum = 0;
            int dNum = 0;
            int fCout = 0;
            int dCout = 0;
            bool isExit = false;
            addfile(this, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, Directory);
        }
        public SkyDirectory(string Directory, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)
        {
            directory = new FileDat(Directory);
            // directory is filled before the exit check, so a child created after a stop still
            // carries its path but keeps the empty lists from the field initializers.
            if (isExit == true) return;
            addfile(this, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path);

        }
        //重载添加文件的方法 遍历当前目录里的文件并且遍历子目录里的文件
        public void addfile(SkyDirectory fdd, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)
        {
            if (isExit == true)
                return;
            // Fresh lists mean a second call to addfile replaces the previous scan rather than
            // appending to it.
            fileList = new List<FileDat>();
            dirList = new List<SkyDirectory>();
            // Files are always read from fdd.directory but stored in this instance's lists, so fdd
            // is expected to be this. With isAll every file is listed, else only those of type kzm.
            fileList.AddRange(OSEnvironment.GetFiles(fdd.directory.PathName, isAll ? "" : kzm, sortType));
            fNum += fileList.Count;
            fCout += fileList.Count;
            FileDat[] dirs = OSEnvironment.GetDirectorys(fdd.directory.PathName, sortType);
            dNum += dirs.Length;
            dCout += dirs.Length;
            string dec;
            // Checked after this level's files and subdirectories are counted and before
            // descending: with the 5000-file limit, 4990 files seen plus a directory of 20 push
            // fNum to 5010 and raise the prompt before its children are read. Because a decline
            // resets fNum and dNum, the prompt comes back after each further batch over a limit.
            if (fNum > maxFileNum || dNum > maxDir)
            {
                dec = string.Format("注意：你正在处理的目录包含大量的文件，继续处理可能会需要很多时间。\r\n处理目录:\"{0}\"  已找到文件夹:\"{1}\"个  文件:\"{2}\"个。\r\n\r\n请问需要终止处理吗？", path, dCout, fCout);
                // A true result from ShowBox ends the whole scan; otherwise only the since-prompt
                // counters are cleared, while fCout and dCout keep growing.
                if (OSEnvironment.ShowBox(dec))
                {
                    isExit = true;
                    return;
                }
                else
                {
                    fNum = 0;
                    dNum = 0;
                }
            }
            foreach (FileDat d in dirs)
            {
                // path is passed on unchanged, so every prompt names the root being scanned; the
                // child is added even after a stop, so later siblings appear with empty contents.
                SkyDirectory nd = new SkyDirectory(d.PathName, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path);

                dirList.Add(nd);
            }
        }
        /// <summary> 查找目录 </summary>
        /// <param name="dirName">目录名</param>
        /// <returns>目录信息</returns>
        public List<FileDat> FindDirectory(string dirName)
        {
            List<FileDat> dirOk = new List<FileDat>();
            // Called once per directory with that directory's own FileDat as b, so the root is
            // tested too; Contains is case-sensitive and an empty dirName matches every directory.
            ForLIst pelvilia = delegate(List<FileDat> a, FileDat b)
            {
                if (b.name.Contains(dirName)) dirOk.Add(b);
            };
            ForDirectory(pelvilia);
            return dirOk;
        }

        /// <summary> 查找文件 </summary>
        /// <param name="dirName">文件名</param>
        /// <returns>文件信息</returns>
        public List<FileDat> FindFile(string dirName)
        {
            List<FileDat> dirOk = new List<FileDat>();
            // Tests every file in each visited directory's list, so results come in walk order
            // with the root's files first.
            ForLIst pelvilia = delegate(List<FileDat> a, FileDat b)
            {
                foreach (FileDat f in a)
                {
                    if (f.name.Contains(dirName)) dirOk.Add(f);
                }
            };
            ForDirectory(pelvilia);
            return dirOk;
        }
        public bool FindString(string str1, string str2,bool isAI)
        {
            return true;
        }

        /// <summary> 获取目录树控件 目录图标用0 文件图标用0 </summary>
        /// <param name="dirImg">目录图标</param>
        /// <param name="fileImg">文件图标</param>
        /// <param name="dirCpu">枚举目录时，调用的方法</param>
        /// <param name="fileCpu">枚举文件时，调用的方法</param>
        /// <returns>返回目录树控件 - 根节点</returns>
        public TreeNode GetTreeNode(int dirImg = 0, int fileImg = 0, dirCpu dirCpu = null, fileCpu fileCpu = null)
        {
            this.fileImg = fileImg;
            this.dirImg = dirImg;
            dirCpuNode = dirCpu;
            fileCpuNode = fileCpu;
            // The root is labelled with its full path while deeper nodes use the bare name, and
            // Tag keeps the source object so a node can be mapped back to it.
            TreeNode tn = new TreeNode(directory.PathName, dirImg, dirImg);
            tn.Tag = this;
            GetTreeNode(tn, this);
            return tn;
        }
        private void GetTreeNode(TreeNode par, SkyDirectory sd)
        {
            TreeNode tn;
            bool IsAdd;
            if (sd.fileList.Count != 0)
            {
                foreach (FileDat f in sd.fileList)
                {
                    tn = new TreeNode(f.name, fileImg, fileImg);
                    tn.Tag = f;
                    IsAdd = true;
                    // Within each node, files are added before subdirectories.
                    if (fileCpuNode != null) IsAdd = fileCpuNode(tn, f);
                    if (IsAdd) par.Nodes.Add(tn);
                }

            }
            if (sd.dirList.Count != 0)
            {
                foreach (SkyDirectory d in sd.dirList)
                {
                    tn = new TreeNode(d.directory.name, dirImg, dirImg);
                    tn.Tag = d;
                    // The children are built before dirCpu runs, so the callback sees the filled
                    // subtree, and returning false drops the whole branch.
                    GetTreeNode(tn, d);
                    IsAdd = true;
                    if (dirCpuNode != null) IsAdd = dirCpuNode(tn, d);
                    if (IsAdd) par.Nodes.Add(tn);
                }
            }
        }

        /// <summary> 目录 - 方法文件 枚举 当遍历到文件时这个方法将被调用 </summary>
        /// <param name="ForFunction">指向枚举方法的委托</param>
        public void ForDirectory(ForLIst ForFunction)
        {
            ForDirectory_(ForFunction, this);
        }
        private void ForDirectory_(ForLIst ForFunction, SkyDirectory sky)
        {
            // Pre-order: a directory's callback runs before those of any of its subdirectories.
            ForFunction(sky.fileList, sky.directory);
            if (dirList != null)
            {
                foreach (SkyDirectory s in sky.dirList)
                {
                    ForDirectory_(ForFunction, s);
                }
            }
        }

        /// <summary> 获取该目录树的总文件列表 包含所有文件 以及子目录里的文件 </summary>
        /// <returns>来一个包含当前目录的所有文件 </returns>
        public List<FileDat> GetFileList()
        {
            List<FileDat> dvfd = new List<FileDat>();
            GetFileList_(this, ref dvfd);
            return dvfd;
        }
        public void GetFileList_(SkyDirectory s, ref List<FileDat> list)
        {
            // Depth first, so each directory's files come before those of its subdirectories.
            list.AddRange(s.fileList);
            for (int i = 0; i < s.dirList.Count; i++)
            {
                GetFileList_(s.dirList[i], ref list);
            }
        }

        /// <summary> 获取该目录树的总文件数 包含所有文件 以及子目录里的文件 </summary>
        /// <returns>当前目录及子目录里的文件总数 </returns>
        public int GetFileCout()
        {
            int fileCount = 0;
            GetFileCout_(this, ref fileCount);
            return fileCount;
        }
        private void GetFileCout_(SkyDirectory s, ref int num)
        {
            // Adds this level's file count, then recurses into each subdirectory.
            num += s.fileList.Count;
            if (dirList != null)
            {
                foreach (SkyDirectory si in s.dirList)
                {
                    GetFileCout_(si, ref num);
                }
            }
        }
    }
}
