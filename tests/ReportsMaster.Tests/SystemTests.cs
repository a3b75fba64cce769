using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CoreNet;
using CoreSYS;
using CoreSYS.IO;
using Xunit;

public class SystemTests
{
    [Fact]
    public void ThreadTask_runs_every_item_and_reports_each_on_the_control()
    {
        Control con = new Control();
        con.CreateControl();
        ConcurrentBag<object> ran = new ConcurrentBag<object>();
        List<string> reports = new List<string>();
        List<object> items = Enumerable.Range(1, 7).Cast<object>().ToList();

        ThreadTask task = new ThreadTask(3, items, o => ran.Add(o), con, (done, count, o) => reports.Add(done + "/" + count));
        Stopwatch sw = Stopwatch.StartNew();
        while (reports.Count < 7 && sw.ElapsedMilliseconds < 10000)
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }

        Assert.Equal(Enumerable.Range(1, 7), ran.Cast<int>().OrderBy(i => i));
        Assert.Equal(7, reports.Count);
        Assert.Contains("7/7", reports);
        Assert.Equal(7, task.taskOKnum);
    }

    [Fact]
    public void ThreadServer_starts_its_workers_and_ends_them()
    {
        ConcurrentDictionary<string, int> calls = new ConcurrentDictionary<string, int>();
        ThreadServer server = new ThreadServer(2, name => { calls.AddOrUpdate(name, 1, (k, v) => v + 1); Thread.Sleep(5); return false; });
        server.Start();
        Thread.Sleep(300);
        server.thres[0].Pause();
        Thread.Sleep(50);
        int paused = calls["0"];
        server.thres[0].Play = true;   // a paused worker goes on
        Thread.Sleep(100);
        Assert.True(calls["0"] > paused);
        server.End();
        Thread.Sleep(100);
        Assert.Equal(new[] { "0", "1" }, calls.Keys.OrderBy(k => k));
        int after = calls.Values.Sum();
        Thread.Sleep(200);
        Assert.Equal(after, calls.Values.Sum());
    }

    [Fact]
    public void Single_instance_timer_md5_and_signed_forms()
    {
        Assert.False(RunOne.IsRun());
        Assert.False(RunOne.IsRun());   // a second check in the same process is not another copy

        RenderTimer timer = new RenderTimer();
        Thread.Sleep(30);
        Assert.True(timer.ElapsedMilliseconds >= 25);

        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MD5Op.MD5Encoding("abc"));
        Assert.Equal(MD5Op.MD5Encoding("abc{s}"), MD5Op.MD5Encoding("abc", "s"));
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "abc");
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", BaseLib.md5.md5_hash(file));
        File.Delete(file);
        Assert.Equal("", BaseLib.md5.md5_hash(file));

        PostOp post = new PostOp();
        post.Add("b", "2");
        Assert.True(post.Add("a=1"));
        Assert.False(post.Add("c=3=4"));
        post.Sort();
        Assert.Equal("a=1&b=2", post.ToString());
        Assert.Equal("b=2", post.ToString("b"));
        Assert.Equal(MD5Op.MD5Encoding("a=1key"), post.ToMD5("key", "a"));
        Assert.Equal(MD5Op.MD5Encoding("a=1&b=2key"), post.ToMD5("key"));
    }

    [Fact]
    public void A_process_holding_a_file_is_found_and_ended()
    {
        string dir = Path.Combine(Path.GetTempPath(), "held files");    // a space in the path
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "held-" + Guid.NewGuid().ToString("N"));
        string link = file + ".link";
        File.WriteAllText(file, "x");
        Process.Start("ln", $"\"{file}\" \"{link}\"").WaitForExit();
        // Another process holds the file open; Mono sees file locks only inside its own process, so this
        // process also holds the same file (through its second name) to make it count as in use.
        Process holder = Process.Start("sh", $"-c \"exec 3<'{file}'; exec sleep 60\"");
        using (new FileStream(link, FileMode.Open, FileAccess.Read, FileShare.None))
        {
            Thread.Sleep(300);
            Assert.True(OS.z文件是否被占用(file));
            ProcessOp op = OS.z取占用文件进程(file);
            Assert.Equal(new[] { holder.Id }, op.ps.Select(p => p.id));
            Assert.Contains("(" + holder.Id + ")", op.GetMsg());

            Assert.True(OS.z杀死占用文件进程(file));
            Assert.True(holder.WaitForExit(5000));
        }
        Assert.False(OS.z文件是否被占用(file));
        File.Delete(link);
        File.Delete(file);
    }
}
