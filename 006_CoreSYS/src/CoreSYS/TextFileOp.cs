/*
 * Wraps one FileStream opened in the constructor, with a reader and a writer that are created on
 * first use over that same stream. Read stores the file's last line in lastLine. AddText with Up
 * set uses lastLine to overwrite that line in place, so Read should run first. Write replaces the
 * whole content. NewFS reopens the file empty, and Close releases the stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace CoreSYS
{
	public class TextFileOp
	{
		public string fileNameOnKZM;

		public string fileName;

		public string dir;

		private FileStream fileStream;

		private StreamReader reader;

		private string lastLine = "";

		private StreamWriter writer;

		public string allPath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return string.Format("{0}\\{1}", dir, fileName);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<string> ReadText(string path)
		{
			// Opens without clearing the file, reads every line, then closes it.
			TextFileOp textFileOp = new TextFileOp(path, isCls: false);
			List<string> result = textFileOp.Read();
			textFileOp.Close();
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextFileOp(string path, bool isCls = false)
		{
			fileName = OSEnvironment.GetDirName(path);
			dir = OSEnvironment.GetDir(path) + "\\";
			fileNameOnKZM = OSEnvironment.GetDirNameNoKZM(path);
			// Creates the parent folder first, so opening a file in a missing folder does not
			// fail.
			OSEnvironment.CreateDirectory(OSEnvironment.GetDir(path));
			// With isCls set, FileMode.Create empties an existing file. Otherwise its content is
			// kept.
			if (isCls)
			{
				fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
			}
			else
			{
				fileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool NewFS()
		{
			fileStream.Close();
			// Dropping the old reader and writer is needed because they wrap the closed stream.
			// The next read or write builds new ones over the new stream.
			reader = null;
			writer = null;
			fileStream = new FileStream(allPath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> Read()
		{
			List<string> list = new List<string>();
			if (reader == null)
			{
				reader = new StreamReader(fileStream);
			}
			reader.BaseStream.Seek(0L, SeekOrigin.Begin);
			while (!reader.EndOfStream)
			{
				list.Add(reader.ReadLine());
			}
			// An empty file leaves lastLine at its previous value.
			if (list.Count >= 1)
			{
				lastLine = list[list.Count - 1];
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadForText()
		{
			if (reader == null)
			{
				reader = new StreamReader(fileStream);
			}
			reader.BaseStream.Seek(0L, SeekOrigin.Begin);
			return reader.ReadToEnd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T ReadAll<T>()
		{
			if (reader == null)
			{
				reader = new StreamReader(fileStream);
			}
			reader.BaseStream.Seek(0L, SeekOrigin.Begin);
			// The text is cast through object, so any T other than string throws
			// InvalidCastException.
			return (T)(object)reader.ReadToEnd();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddText(List<string> strs, bool Up = false)
		{
			if (strs == null || strs.Count == 0)
			{
				return false;
			}
			if (writer == null)
			{
				writer = new StreamWriter(fileStream);
			}
			string firstLine = strs[0];
			string padding = "";
			// With Up, tabs pad the first line until its byte count reaches the old last line's,
			// counting each tab as one byte. For example, a 6-byte line replacing a 10-byte one
			// gets 4 tabs, so none of the old bytes remain.
			int byteCount = writer.Encoding.GetByteCount(firstLine);
			int lastLineBytes = writer.Encoding.GetByteCount(lastLine);
			while (byteCount < lastLineBytes && Up)
			{
				padding += "\t";
				byteCount++;
			}
			firstLine += padding;
			int offset = 0;
			if (Up && lastLine != "")
			{
				// Steps back over the last line and its line ending, counted in bytes, so a following
				// write overwrites that line.
				offset = LastLineOffset(lastLineBytes);
			}
			// An offset of 0 appends at the end of the file.
			writer.BaseStream.Seek(offset, SeekOrigin.End);
			writer.WriteLine(firstLine);
			int lineIndex = 1;
			int count = strs.Count;
			while (lineIndex < count)
			{
				writer.WriteLine(strs[lineIndex]);
				lineIndex++;
			}
			// Keeping the last written line lets a later Up call replace it in turn.
			if (strs.Count > 1)
			{
				lastLine = strs[strs.Count - 1];
			}
			else
			{
				lastLine = firstLine;
			}
			writer.Flush();
			return true;
		}

		/// <summary>
		/// Reads the final one or two bytes to tell "\n", "\r" or "\r\n" apart. It returns the
		/// negative distance back to the start of the last line: a 5-byte line ending in "\r\n"
		/// gives -7.
		/// </summary>
		private int LastLineOffset(int lastLineBytes)
		{
			Stream s = writer.BaseStream;
			long end = s.Length;
			int eol = 0;
			if (end >= 1)
			{
				s.Seek(-1L, SeekOrigin.End);
				int last = s.ReadByte();
				if (last == '\n' || last == '\r')
				{
					eol = 1;
					if (last == '\n' && end >= 2)
					{
						s.Seek(-2L, SeekOrigin.End);
						if (s.ReadByte() == '\r')
						{
							eol = 2;
						}
					}
				}
			}
			return -(lastLineBytes + eol);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Write(ref string str)
		{
			if (str == null)
			{
				return false;
			}
			if (writer == null)
			{
				writer = new StreamWriter(fileStream);
			}
			// Writes from the start and cuts the file after the new text, so no old tail stays.
			writer.BaseStream.Seek(0L, SeekOrigin.Begin);
			writer.Write(str);
			writer.Flush();
			writer.BaseStream.SetLength(writer.BaseStream.Position);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Write<T>(T str)
		{
			if (str == null)
			{
				return false;
			}
			if (writer == null)
			{
				writer = new StreamWriter(fileStream);
			}
			writer.BaseStream.Seek(0L, SeekOrigin.Begin);
			// Like ReadAll, this cast throws for any T other than string.
			writer.Write((string)(object)str);
			writer.Flush();
			writer.BaseStream.SetLength(writer.BaseStream.Position);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
			// Only the stream is closed. Each write already flushed the writer.
			fileStream.Close();
		}
	}
}
