/*
 * Builds an in-memory tree of a folder on disk and answers queries over it. The public constructor
 * lists files and subfolders through OSEnvironment, then recurses through addfile into child
 * SkyDirectory objects. The file and folder counters and a stop flag are passed by ref through
 * that recursion, so the 50000 limits apply to the whole scan. FindDirectory, FindFile,
 * GetFileList and GetFileCout walk the finished tree depth-first, visiting a folder before its
 * children. GetTreeNode turns the tree into a WinForms TreeNode hierarchy and can filter nodes
 * through optional callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CoreSYS
{
    public partial class SkyDirectory
    {
        /// <summary>
        /// Describes this folder: its PathName is listed during construction and labels the root
        /// tree node, while its name labels the folder's node when it appears as a child.
        /// </summary>
        public FileDat directory;
        public List<FileDat> fileList;
        public List<SkyDirectory> dirList;
        /// <summary>
        /// These four fields are written by GetTreeNode and read by childtb on the same instance,
        /// so one set of images and callbacks is used at every depth.
        /// </summary>
        private int dirImage;
        private int fileImage;
        private dirCpu dirFunction;
        private fileCpu fileFunction;
        /// <summary>
        /// Limits that the running counters in addfile are compared against; going past either one
        /// triggers the prompt.
        /// </summary>
        private int maxFileNum;
        private int maxDirNum;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool FindString(string str1, string str2,bool isAI)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<FileDat> FindDirectory(string dirName)
        {
            // Uses case-sensitive substring matching, so "log" matches both "catalog" and "logs".
            // The root folder's own FileDat is tested too, because ForDirectory passes the root
            // first.
            List<FileDat> dirOk = new List<FileDat>();
            ForDirectory((s, d) =>
            {
                if (d.name.Contains(dirName))
                {
                    dirOk.Add(d);
                }
            });
            return dirOk;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<FileDat> FindFile(string dirName)
        {
            List<FileDat> dirOk = new List<FileDat>();
            // Each visited level hands over its own fileList, so matches come back folder by
            // folder in pre-order.
            ForDirectory((v, d) =>
            {
                foreach (var f in v)
                {
                    if (f.name.Contains(dirName))
                    {
                        dirOk.Add(f);
                    }
                }
            });
            return dirOk;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TreeNode GetTreeNode(int dirImg = 0, int fileImg = 0, dirCpu dirCpu = null, fileCpu fileCpu = null)
        {
            dirImage = dirImg;
            fileImage = fileImg;
            dirFunction = dirCpu;
            fileFunction = fileCpu;
            // The root node shows the full path, while child folders show only their name.
            TreeNode aNode = new TreeNode(directory.PathName);
            aNode.ImageIndex = dirImg;
            aNode.SelectedImageIndex = dirImg;
            aNode.Tag = this;
            childtb(aNode, this);
            return aNode;
        }

        //递归方法
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void childtb(TreeNode subNode1, SkyDirectory dic)
        {
            // Files are added before subfolders, so within each node the files are listed first.
            foreach (var d in dic.fileList)//添加文件列表
            {
                TreeNode subNod = new TreeNode(d.name);
                subNod.ImageIndex = fileImage;
                subNod.SelectedImageIndex = fileImage;
                subNod.Tag = d;
                bool isOk = true;
                // The callback may change the node, and returning false leaves that file out of
                // the tree.
                if (fileFunction != null)
                {
                    isOk = fileFunction(subNod, d);
                }
                if (isOk)
                {
                    subNode1.Nodes.Add(subNod);
                }
            }
            foreach (var d in dic.dirList)
            {
                TreeNode subNod1 = new TreeNode(d.directory.name);
                subNod1.ImageIndex = dirImage;
                subNod1.SelectedImageIndex = dirImage;
                subNod1.Tag = d;

                // The subtree is filled before dirFunction runs, so the callback sees the folder's
                // complete child nodes. Returning false drops the folder together with everything
                // under it.
                childtb(subNod1, d);
                bool isOkDir = true;
                if (dirFunction != null)
                {
                    isOkDir = dirFunction(subNod1, d);
                }
                if (isOkDir)
                {
                    subNode1.Nodes.Add(subNod1);
                }
            }
        }

        //搜索文件
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ForDirectory(ForLIst ForFunction)
        {
            ForDirectory(this, ForFunction);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ForDirectory(SkyDirectory d, ForLIst cForFunction)
        {
            // The callback gets this level's files and this folder's FileDat, then the same
            // happens for each subfolder in dirList order.
            cForFunction(d.fileList, d.directory);
            if (dirList != null)
            {
                foreach (SkyDirectory c in d.dirList)
                {
                    ForDirectory(c, cForFunction);
                }
            }
        }

        //得到文件全列表
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<FileDat> GetFileList()
        {
            List<FileDat> abcdeList = new List<FileDat>();
            // The result is this folder's files followed by each subfolder's files, recursively,
            // in dirList order.
            GetFileList_(this, ref abcdeList);
            return abcdeList;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetFileList_(SkyDirectory s, ref List<FileDat> list)
        {
            int len = 0;
            list.AddRange(s.fileList);
            for (; len < s.dirList.Count; len++)
            {
                GetFileList_(s.dirList[len], ref list);
            }
        }

        //得到文件总数
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetFileCout()
        {
            int len = 0;
            // Adds fileList.Count at each level. For example, a root with 3 files and two
            // subfolders holding 2 and 0 files gives 5.
            GetFileCout_(this, ref len);
            return len;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetFileCout_(SkyDirectory s, ref int fileCout)
        {
            fileCout += s.fileList.Count;
            if (dirList != null)
            {
                foreach (SkyDirectory i in s.dirList)
                {
                    GetFileCout_(i, ref fileCout);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SkyDirectory()
        {
            // Both lists start empty and directory stays unset, so the traversals find no entries.
            fileList = new List<FileDat>();
            dirList = new List<SkyDirectory>();
            maxFileNum = 50000;//文件总数
            maxDirNum = 50000;//文件夹总数
        }
        //对象构造函数

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SkyDirectory(string Directory, bool isAll, string kzm, SortType sortType)
        {
            // fileNum and dirNum are reset whenever the scan continues past a limit. fileCout and
            // dirCout keep growing and are the totals shown in the prompt.
            int fileNum = 0, dirNum = 0, fileCout = 0, dirCout = 0;
            directory = new FileDat(Directory);
            this.maxFileNum = 50000;//文件总数
            this.maxDirNum = 50000;//文件夹总数
            this.fileList = new List<FileDat>();
            this.dirList = new List<SkyDirectory>();
            // Shared stop flag: once it is set, every later addfile call returns at once.
            bool isExit = false;
            addfile(this, isAll, kzm, sortType, ref fileNum, ref dirNum, ref isExit, ref fileCout, ref dirCout, Directory);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void addfile(SkyDirectory fdd, bool isAll, string kzm, SortType sortType, ref int fNum, ref int dNum, ref bool isExit, ref int fCout, ref int dCout, string path)//递归方法
        {
            if (isExit) { return; }
            fileList = new List<FileDat>();
            dirList = new List<SkyDirectory>();
            fileList.AddRange(OSEnvironment.GetFiles(fdd.directory.PathName, isAll ? "" : kzm, sortType));//添加 文件 列表 (isAll: every file)
            fNum += fileList.Count;
            fCout += fileList.Count;
            FileDat[] cf = OSEnvironment.GetDirectorys(fdd.directory.PathName, sortType);//添加 文件夹 列表
            dNum += cf.Length;
            dCout += cf.Length;
            // If a folder pushes fNum to 50001, the prompt appears. If ShowBox returns false, both
            // counters go back to 0, so the next prompt comes after about another 50000 entries,
            // while fCout keeps the running total.
            if (fNum > maxFileNum || dNum > maxDirNum)//搜索文件或文件夹是否超过5万个
            {
                string str = string.Format("文件夹:{0} 文件夹总数: {1} / 文件总数: {2}", path, dCout, fCout);
                if (!OSEnvironment.ShowBox(str))//判断用户是否取消
                {
                    fNum = 0;
                    dNum = 0;
                }
                else
                {
                    // When the scan stops here, this folder keeps its file list but gets no
                    // subfolders, and all pending recursion ends through isExit.
                    isExit = true;
                    return;
                }
            }
            for (int i = 0; i < cf.Length; i++)
            {
                FileDat dr = cf[i];
                // Each child receives the same ref counters and flag, so the limits count across
                // the whole tree rather than per folder. path is passed on unchanged.
                SkyDirectory sd = new SkyDirectory(dr.PathName, isAll, kzm, sortType, ref fNum, ref dNum, ref isExit, ref fCout, ref dCout, path);
                dirList.Add(sd);
            }
        }
    }
}
