using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using LorlaZo.Models;
using Xunit;

public class FileTests : TempDirTests
{
    public FileTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
        File.WriteAllText(Path.Combine(dir, "src", "b.txt"), "bee");
        File.WriteAllText(Path.Combine(dir, "src", "a.xls"), "ay");
        File.WriteAllText(Path.Combine(dir, "src", "sub", "c.txt"), "sea");
    }

    string Src => Path.Combine(dir, "src");

    [Fact]
    public void Directory_scan_finds_files_folders_and_builds_the_tree()
    {
        SkyDirectory all = new SkyDirectory(Src, true, "", SortType.NameSort);
        Assert.Equal(3, all.GetFileCout());
        Assert.Equal(new[] { "a.xls", "b.txt", "c.txt" }, all.GetFileList().Select(f => f.name));
        Assert.Equal(Path.Combine(Src, "sub", "c.txt"), all.FindFile("c").Single().PathName);
        Assert.Equal("sub", all.FindDirectory("sub").Single().name);

        TreeNode root = all.GetTreeNode(1, 2, (tn, d) => true, (tn, f) => f.KZM != "xls");
        Assert.Equal(Src, root.Text);
        Assert.Equal(new[] { "b.txt", "sub" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("c.txt", root.Nodes[1].Nodes[0].Text);
        Assert.Equal(1, root.Nodes[1].ImageIndex);

        SkyDirectory txt = new SkyDirectory(Src, false, "txt", SortType.NameSort);
        Assert.Equal(2, txt.GetFileCout());
        Assert.Equal(3, new SkyDirectory(Src, true, "txt", SortType.NameSort).GetFileCout());
    }

    [Fact]
    public void Zip_round_trips_folders_files_passwords_and_bytes()
    {
        string zip = Path.Combine(dir, "out.zip");
        Assert.Equal("", ZipOp.ZipDir(Src, zip));
        Assert.Equal("", ZipOp.UnZipFile(zip, Path.Combine(dir, "un")));
        Assert.Equal("bee", File.ReadAllText(Path.Combine(dir, "un", "b.txt")));

        string pas = Path.Combine(dir, "pas.zip");
        Assert.Equal("", ZipOp.ZipDirPas("pw", Src, pas));
        Assert.NotEqual("", ZipOp.UnZipFile(pas, Path.Combine(dir, "bad"), "wrong"));
        Assert.Equal("", ZipOp.UnZipFile(pas, Path.Combine(dir, "good"), "pw"));
        Assert.Equal("ay", File.ReadAllText(Path.Combine(dir, "good", "a.xls")));

        string files = Path.Combine(dir, "files.zip");
        Assert.Equal("", ZipOp.ZipFiles(files, Path.Combine(Src, "sub", "c.txt")));
        Assert.Equal("", ZipOp.UnZipFile(files, Path.Combine(dir, "f")));
        Assert.Equal("sea", File.ReadAllText(Path.Combine(dir, "f", "c.txt")));
        Assert.Equal("没有要压缩的文件", ZipOp.ZipFiles(files));
        Assert.Equal("文件不存在", ZipOp.UnZipFile(Path.Combine(dir, "none.zip"), ""));

        byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7)).ToArray();
        byte[] packed = ZipOp.ZipByte(data);
        Assert.True(packed.Length < data.Length);
        Assert.Equal(data, ZipOp.UnZipByte(packed));
    }

    [Fact]
    public void Xml_persistence_saves_and_reads_back_the_update_log()
    {
        string path = Path.Combine(dir, "log", "up.xml");
        UpTimeLog log = UpTimeLog.Read(path);
        Assert.Equal(new update.Time(1L).time, log.time.time);
        Assert.False(log.isUpdate);

        log.isUpdate = true;
        log.time = new update.Time(new DateTime(2024, 5, 2, 10, 30, 0));
        log.Save();

        UpTimeLog again = UpTimeLog.Read(path);
        Assert.True(again.isUpdate);
        Assert.Equal("2024-05-02", again.time.timeTextDay());

        string xml = XmlIO<update.UpTimeLog>.ObjToXmlText(new update.UpTimeLog(new update.Time(60L)));
        Assert.Equal(new update.Time(60L).time, XmlIO<update.UpTimeLog>.XmlToObjText(xml).time.time);
        Assert.Null(XmlIO<update.UpTimeLog>.XmlToObjText("not xml").time);
    }

    [Fact]
    public void Path_helpers_split_paths_and_list_sorted_files()
    {
        Assert.Equal("/a/b", OSEnvironment.GetDir("/a/b/c.txt"));
        Assert.Equal(@"C:\a", OSEnvironment.GetDir(@"C:\a\b.txt"));
        Assert.Equal("c.txt", OSEnvironment.GetDirName("/a/b/c.txt"));
        Assert.Equal("gz", OSEnvironment.GetKZM("x.tar.gz"));
        Assert.Equal(Path.GetDirectoryName(typeof(OSEnvironment).Assembly.Location), OSEnvironment.RunPath_Dir());

        string made = Path.Combine(dir, "made", "deep");
        Assert.True(OSEnvironment.CreateDirectory(made));
        Assert.True(Directory.Exists(made));

        Assert.Equal(new[] { "a.xls", "b.txt" }, OSEnvironment.GetFiles(Src, "", SortType.NameSort).Select(f => f.name));
        Assert.Equal(new[] { "b.txt" }, OSEnvironment.GetFiles(Src, "TXT", SortType.NameSort).Select(f => f.name));
        Directory.CreateDirectory(Path.Combine(Src, "old"));
        Directory.SetLastWriteTime(Path.Combine(Src, "old"), new DateTime(2000, 1, 1));
        Assert.Equal(new[] { "old", "sub" }, OSEnvironment.GetDirectorys(Src, SortType.TimeSrot).Select(f => f.name));

        string gone = Path.Combine(Src, "b.txt");
        OSEnvironment.DeleteFileToTrash(gone);
        Assert.False(File.Exists(gone));
    }

    [Fact]
    public void Clipboard_keeps_the_copied_text()
    {
        OS.SetCopyDat("copied text");
        Assert.Equal("copied text", OS.GetCopyDat());
    }
}
