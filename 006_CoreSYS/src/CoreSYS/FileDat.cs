/*
 * Holds a file's name, its folder and the full path, and splits the name at dots. The
 * single-argument constructor derives name and folder from a full path through OSEnvironment.
 */
using System;
using System.Runtime.CompilerServices;

namespace CoreSYS
{
	public class FileDat
	{
		public string name;

		public object tag;

		public string path;

		public string PathName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getNameOnKZM()
		{
			// Collects characters up to the first '.', so "a.b.txt" gives "a". A name without a
			// dot comes back whole.
			string result = "";
			for (int i = 0; i < name.Length; i++)
			{
				if (name[i] == '.')
				{
					return result;
				}
				result += name[i].ToString();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetKZM()
		{
			// Builds the part after the last '.' by scanning backward, so "a.b.txt" gives "txt". A
			// name without a dot comes back whole.
			string result = "";
			for (int i = name.Length - 1; i >= 0; i--)
			{
				if (name[i] == '.')
				{
					break;
				}
				result = name[i].ToString() + result;
			}
			// A result holding a backslash means the last dot sat before a folder separator, as in
			// "dir.x\\file", so there is no suffix and "" is returned.
			if (result.Contains("\\"))
			{
				result = "";
			}
			return result;
		}

		public string KZM
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetKZM();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileDat()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileDat(string name, string path, string PathName)
		{
			this.name = name;
			this.path = path;
			this.PathName = PathName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileDat(string name, string path)
		{
			this.name = name;
			this.path = path;
			// The two parts are joined without inserting a separator.
			PathName = path + name;
		}

		public FileDat(string PathName)
		{
			this.PathName = PathName;
			this.name = OSEnvironment.GetDirName(PathName);
			this.path = OSEnvironment.GetDir(PathName);
		}
	}
}
