using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CoreNet;
using CoreSYS;
using Xunit;

public class NetTests : TempDirTests
{
    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static void WaitFor(Func<bool> done, int ms = 5000)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void Request_reply_answers_text_and_bytes_in_a_row_and_times_out_without_server()
    {
        string addr = "tcp://127.0.0.1:" + FreePort();
        NetREP rep = new NetREP(addr);
        rep.RepEventThread += (ref string m) => "re:" + m;
        rep.Run();

        NetREQ req = new NetREQ(addr);
        byte[] back = req.SendByte(Encoding.UTF8.GetBytes("a"));
        Assert.Equal("re:a", Encoding.UTF8.GetString(back));
        Assert.Equal("re:b", (string)req.Send("b", false));
        Assert.Equal("re:c", (string)req.Send("c", false));
        Assert.Equal("re:d", (string)req.Send(Encoding.UTF8.GetBytes("d")));
        Assert.Equal("re:e", (string)req.Send("e"));

        // With a control, the UI handler answers; the thread handler's text is not sent as a second reply.
        string formAddr = "tcp://127.0.0.1:" + FreePort();
        using (Form form = new Form())
        {
            IntPtr handle = form.Handle;   // Invoke needs the window
            NetREP both = new NetREP(formAddr, form);
            both.RepEventThread += (ref string m) => "t:" + m;
            both.RepEventForm += (ref string m) => "f:" + m;
            both.Run();
            string[] answers = new string[2];
            Thread asker = new Thread(() => { NetREQ r = new NetREQ(formAddr); answers[0] = r.Send("a", false); answers[1] = r.Send("b", false); });
            asker.Start();
            WaitFor(() => !asker.IsAlive);
            Assert.Equal(new[] { "f:a", "f:b" }, answers);
        }

        // No server: the wait form reports the 5 s time-out and offers a retry; cancel gives null.
        NetREQ lost = new NetREQ("tcp://127.0.0.1:" + FreePort());
        System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            Button retry = Application.OpenForms.OfType<pact.LoadForm>().SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Text == "重试");
            if (retry != null && retry.Visible)
            {
                t.Stop();
                retry.Parent.Controls.OfType<Button>().First(b => b.Text == "取消").PerformClick();
            }
        };
        t.Start();
        Stopwatch sw = Stopwatch.StartNew();
        Assert.Null((string)lost.Send("x"));
        Assert.InRange(sw.ElapsedMilliseconds, 4500, 15000);
    }

    [Fact]
    public void Subscriber_gets_its_topics_only_and_UnSubID_stops_one()
    {
        string addr = "tcp://127.0.0.1:" + FreePort();
        NetPUB pub = new NetPUB(addr);
        NetSUB sub = new NetSUB(addr, "A,B");
        ConcurrentQueue<string> got = new ConcurrentQueue<string>();
        sub.OnReceiveEventThread += (ref string m) => got.Enqueue(m);
        sub.Run();
        Assert.True(sub.isInitOk);

        // A subscriber joins a little after the publisher binds: send until the first message arrives.
        WaitFor(() => { pub.Send("A hello"); return got.Count > 0; });
        Thread.Sleep(200);
        while (got.TryDequeue(out _)) { }
        pub.Send("B 1");
        pub.Send("C 1");
        pub.Send(Encoding.UTF8.GetBytes("A 2"));
        WaitFor(() => got.Contains("A 2"));
        Assert.Equal(new[] { "B 1", "A 2" }, got.ToArray());

        sub.UnSubID("A");
        Thread.Sleep(500);
        pub.Send("A 3");
        pub.Send("B 2");
        WaitFor(() => got.Contains("B 2"));
        Assert.Equal(new[] { "B 1", "A 2", "B 2" }, got.ToArray());

        sub.UnSubIDAll();
        sub.AddSubID("A");
        Thread.Sleep(500);
        pub.Send("B 3");
        pub.Send("A 4");
        WaitFor(() => got.Contains("A 4"));
        Assert.Equal(new[] { "B 1", "A 2", "B 2", "A 4" }, got.ToArray());
        sub.End();
        sub.sock.Close();
    }

    public class Sample
    {
        public string Name;
        public List<int> Nums;
    }

    [Fact]
    public void Json_object_to_text_and_file_and_back()
    {
        Sample s = new Sample { Name = "报表 \"x\"", Nums = new List<int> { 1, 2, 3 } };
        Sample back = JsonOp.ToObj<Sample>(JsonOp.ToText(s));
        Assert.Equal(s.Name, back.Name);
        Assert.Equal(s.Nums, back.Nums);

        // A shorter object written over a longer file must not keep the old tail.
        string file = Path.Combine(dir, "s.json");
        Assert.True(JsonOp.ObjToFile(s, file));
        Assert.True(JsonOp.ObjToFile(new Sample { Name = "b" }, file));
        back = JsonOp.FileToObj<Sample>(file);
        Assert.Equal("b", back.Name);
        Assert.Null(back.Nums);
        TextFileOp text = new TextFileOp(file);   // keeps the content until it writes
        string shorter = "{}";
        Assert.True(text.Write(ref shorter));
        text.Close();
        Assert.Equal("{}", File.ReadAllText(file));
    }

    [Fact]
    public void Http_client_calls_and_uploads_reach_HttpServerOp_and_get_its_answers()
    {
        int port = FreePort();
        string url = "http://127.0.0.1:" + port + "/";
        byte[] bin = { 0, 1, 2, 250, 255 };
        File.WriteAllBytes(Path.Combine(dir, "served.bin"), bin);
        List<string> seen = new List<string>();
        HttpServerOp server = new HttpServerOp();
        server.RequestEvent += (req, resp, user) =>
        {
            string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
            lock (seen) seen.Add(req.Url.AbsolutePath + "|" + req.Headers["Cookie"] + "|" + req.ContentType + "|" + body);
            if (req.Url.AbsolutePath == "/boom") throw new InvalidOperationException("a subscriber's fault");
            if (req.Url.AbsolutePath == "/bin") server.SenDat(bin, resp);
            else if (req.Url.AbsolutePath == "/file") server.SenFile(Path.Combine(dir, "served.bin"), resp);
            else
            {
                resp.Headers.Add("Set-Cookie", "sid=7");
                server.SenText("hello " + req.Url.AbsolutePath, resp);
            }
        };
        Assert.True(server.Run(port, false));

        HttpClient client = new HttpClient();
        Assert.Equal("hello /txt", client.Get_txt(url + "txt"));
        Assert.Equal("sid=7", client.Cooki);
        Assert.Equal("hello /post", client.Post_txt(url + "post", "a=1"));
        // a subscriber that throws fails its own request; the server answers the next
        client.Get_txt(url + "boom");
        Assert.Equal("hello /txt", client.Get_txt(url + "txt"));
        Assert.Equal("a+%E4%B8%AD", HttpClient.Utf8ToUrl("a 中"));
        Assert.Equal(bin, client.Get_Byte(url + "bin"));
        string saved = Path.Combine(dir, "got", "saved.bin");
        Assert.True(client.Get_File(url + "file", saved));
        Assert.Equal(bin, File.ReadAllBytes(saved));
        // The session cookie from the first answer goes with every later request.
        Assert.All(seen.Skip(1), r => Assert.Contains("|sid=7|", r));

        // Multipart uploads: HttpClient.IIS and HttpRequestClient with named fields.
        string up = Path.Combine(dir, "up.txt");
        File.WriteAllText(up, "file body");
        Assert.Equal("hello /iis", HttpClient.IIS(url + "iis", up));
        CoreSYS.Http.Client.Common.Helper.HttpRequestClient multi = new CoreSYS.Http.Client.Common.Helper.HttpRequestClient();
        multi.SetFieldValue("user", "张三");
        multi.SetFieldValue("doc", "a.txt", "text/plain", Encoding.UTF8.GetBytes("A-B"));
        Assert.True(multi.Upload(url + "multi", out string answer));
        Assert.Equal("hello /multi", answer);
        string iis = seen.Single(r => r.StartsWith("/iis|"));
        Assert.Contains("filename=\"up.txt\"", iis);
        Assert.Contains("file body", iis);
        string[] m = seen.Single(r => r.StartsWith("/multi|")).Split('|');
        string boundary = m[2].Substring(m[2].IndexOf("boundary=") + 9);
        string[] parts = m[3].Split(new[] { "--" + boundary }, StringSplitOptions.None);
        Assert.Equal(new[] { "", "\r\nContent-Disposition: form-data; name=\"user\"\r\n\r\n张三\r\n",
            "\r\nContent-Disposition: form-data; name=\"doc\"; filename=\"a.txt\"\r\nContent-Type: text/plain\r\n\r\nA-B\r\n", "--\r\n" }, parts);

        // GetIp lists this machine's IPv4 addresses, one prefix a line.
        Assert.All(NetBase.GetIp(port).Split('\n'), l => Assert.Matches(@"^http://\d+\.\d+\.\d+\.\d+:" + port + "/$", l));

        // Ending the server ends its waiting thread (a throw there would end the whole process).
        Assert.True(server.End());
        Thread.Sleep(300);
        Assert.NotEqual("hello /txt", client.Get_txt(url + "txt"));
    }

    [Fact]
    public void Updater_stages_the_changed_files_of_the_served_manifest_and_shows_the_change_log()
    {
        int port = FreePort();
        string url = "http://127.0.0.1:" + port + "/";
        string run = OSEnvironment.RunPath_Dir(), sep = Path.DirectorySeparatorChar.ToString();
        string local = Path.Combine(run, "rm-up"), stage = Path.Combine(run, "UpTemp"), log = Path.Combine(run, "cachetime.xml");
        Directory.CreateDirectory(local);
        Directory.CreateDirectory(Path.Combine(dir, "up", "rm-up"));
        string oldServer = Strings.UpdateServer;
        try
        {
            File.WriteAllText(Path.Combine(local, "a.txt"), "same a");
            File.WriteAllText(Path.Combine(local, "b.txt"), "old b");
            UpServer.UpXML manifest = new UpServer.UpXML { name = "rm", upList = new List<UpServer.UpStruct>() };
            foreach (string[] f in new[] { new[] { "a.txt", "same a" }, new[] { "b.txt", "new b" }, new[] { "c.txt", "new c" } })
            {
                string served = Path.Combine(dir, "up", "rm-up", f[0]);
                File.WriteAllText(served, f[1]);
                manifest.upList.Add(new UpServer.UpStruct { FilePath = "rm-up" + sep + f[0], FileMd5 = BaseLib.md5.md5_hash(served) });
            }
            File.WriteAllText(Path.Combine(dir, "uplog.txt"), @"{\rtf1\ansi v2: faster reports\par}");
            HttpServerOp server = new HttpServerOp();
            server.RequestEvent += (req, resp, user) =>
            {
                if (req.Url.AbsolutePath == "/up.xml") server.SenText(XmlIO<UpServer.UpXML>.ObjToXmlText(manifest), resp);
                else server.SenFile(dir + req.Url.AbsolutePath, resp);
            };
            Assert.True(server.Run(port, false));

            // What OS.Update starts when no other copy runs (its one-copy check is per process on Mono). Its thread's
            // work is run here on the test thread: Mono mixes up windows shown from a second thread.
            UpTimeLog today = UpTimeLog.Read();
            today.time = new update.Time(DateTime.Now);
            today.Save();
            Type type = typeof(OS).Assembly.GetType("CoreSYS.objClass");
            object updater = Activator.CreateInstance(type, url + "up.xml", new VelviLin.Product(typeof(OS).Assembly.Location), "uplog", null, false);
            Assert.True((bool)type.GetMethod("UpHasError").Invoke(updater, null));
            // When the files are staged, the updater says so in a message box.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) { t.Stop(); f.Close(); } };
            t.Start();
            type.GetMethod("UpDetailed").Invoke(updater, null);
            t.Stop();
            Assert.True(UpTimeLog.Read().isUpdateOK);
            Assert.True(File.Exists(log));
            Assert.Equal(new[] { "b.txt", "c.txt" }, Directory.GetFiles(Path.Combine(stage, "rm-up")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("new b", File.ReadAllText(Path.Combine(stage, "rm-up", "b.txt")));
            Assert.Equal("new c", File.ReadAllText(Path.Combine(stage, "rm-up", "c.txt")));
            Assert.Equal("old b", File.ReadAllText(Path.Combine(local, "b.txt")));

            Strings.UpdateServer = url;
            using (CoreSYS.UpSoft.UpdateFormMsg form = new CoreSYS.UpSoft.UpdateFormMsg("uplog"))
            {
                form.Show();
                Application.DoEvents();
                Assert.Contains("v2: faster reports", form.Controls.OfType<RichTextBox>().Single().Text);
            }
            // a log that can't be fetched and never was: the form opens empty
            Strings.UpdateServer = "http://127.0.0.1:" + FreePort() + "/";
            using (CoreSYS.UpSoft.UpdateFormMsg form = new CoreSYS.UpSoft.UpdateFormMsg("nolog"))
                Assert.Equal("", form.Controls.OfType<RichTextBox>().Single().Text);
        }
        finally
        {
            Strings.UpdateServer = oldServer;
            Directory.Delete(local, true);
            if (Directory.Exists(stage)) Directory.Delete(stage, true);
            File.Delete(log);
            File.Delete(Path.Combine(OSEnvironment.GetDir(run), "uplog.txt.log"));
        }
    }
}
