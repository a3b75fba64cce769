/*
 * Holds a file's name, its directory and its full path, and splits the name at its first '.' into
 * a base part and an extension part. The constructors fill the three strings in one of three ways:
 * directly, by joining the directory and the name, or from a full path through OSEnvironment.
 */
namespace CoreSYS
{

    /// <summary> 这个类定义了一个文件信息对象。 </summary>
    public class FileDat
    {
        /// <summary> 文件名 这个属性包含了文件的名称 </summary>
        public string name;
        /// <summary>  文件目录 这个属性包含了文件所在的目录 </summary>
        public string path;
        /// <summary> 文件路径 这个属性包含了一个文件的完整路径 类似于:（E:\Pro\bin\Debug\kao.exe ） </summary>
        public string PathName;
        /// <summary> 获取不含扩展名的文件名 使用这个方法将获取到第一个'.'之前的文件名 </summary>
        public string getNameOnKZM()
        {
            // Copies characters up to the first '.', so "a.b.txt" gives "a", a name with no dot is
            // returned whole, and ".cfg" gives an empty string.
            string str = "";
            for (int i = 0; i < name.Length; i++)
            {
                if(name[i]!='.')
                {
                    str += name[i];
                }
                else
                {
                    return str;
                }
            }
            return str;
        }
        /// <summary> 获取扩展名 </summary>
        public string GetKZM()
        {
            string str = "";
            bool isKS =false;
            // isKS turns on at the first '.', and the append comes before that check, so the dot
            // itself is skipped: "a.b.txt" gives "b.txt" and a name with no dot gives an empty
            // string.
            for(int i=0;i<name.Length ;i++)
            {
                if(isKS)
                {
                    str += name[i];
                }
                if(name[i]=='.')
                {
                    isKS = true;
                }
            }
            return str;
        }
        public FileDat()
        {
        }

        public FileDat(string name,string path,string PathName)
        {
            this.name = name;
            this.path = path;
            this.PathName = PathName;
        }
        public FileDat(string name, string path)
        {
            this.name = name;
            this.path = path;
            // The two strings are joined with no separator, so path must already end with one.
            this.PathName = path + name;
        }
        public FileDat(string PathName)
        {
            this.PathName = PathName;
            this.name = OSEnvironment.GetDirName(PathName);
            this.path = OSEnvironment.GetDir(PathName);
        }
    }
}
