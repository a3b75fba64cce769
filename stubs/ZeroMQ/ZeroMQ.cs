// Stand-in for clrzmq 3 (namespace ZeroMQ, a binding of the native libzmq, not served here): the members CoreNet
// calls, handed on to the NetMQ package (a managed ZeroMQ). A blocking receive waits in short steps so that Close
// from another thread ends it with a ZmqException, as closing the context does in clrzmq; a receive with a time-out
// gives null when nothing arrived in time. Calls from two threads on one socket take turns (between those steps).
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using NetMQ;
using NetMQ.Sockets;

namespace ZeroMQ
{
    public enum SocketType
    {
        PAIR,
        PUB,
        SUB,
        REQ,
        REP,
        DEALER,
        ROUTER,
        PULL,
        PUSH,
        XPUB,
        XSUB,
    }

    public class ZmqException : Exception
    {
        public ZmqException(string message) : base(message) { }
    }

    public class ZmqContext : IDisposable
    {
        public static ZmqContext Create()
        {
            return new ZmqContext();
        }

        public ZmqSocket CreateSocket(SocketType type)
        {
            return new ZmqSocket(type);
        }

        public void Terminate() { }

        public void Dispose() { }
    }

    public class ZmqSocket : IDisposable
    {
        static readonly TimeSpan Step = TimeSpan.FromMilliseconds(100);
        readonly NetMQSocket socket;
        readonly object gate = new object(), io = new object();
        readonly List<byte[]> topics = new List<byte[]>();
        bool closed, receiving;
        int waiting;

        public SocketType SocketType { get; }

        internal ZmqSocket(SocketType type)
        {
            SocketType = type;
            switch (type)
            {
                case SocketType.PUB: socket = new PublisherSocket(); break;
                case SocketType.SUB: socket = new SubscriberSocket(); break;
                case SocketType.REQ: socket = new RequestSocket(); break;
                case SocketType.REP: socket = new ResponseSocket(); break;
                case SocketType.DEALER: socket = new DealerSocket(); break;
                case SocketType.ROUTER: socket = new RouterSocket(); break;
                case SocketType.PULL: socket = new PullSocket(); break;
                case SocketType.PUSH: socket = new PushSocket(); break;
                case SocketType.PAIR: socket = new PairSocket(); break;
                case SocketType.XPUB: socket = new XPublisherSocket(); break;
                default: socket = new XSubscriberSocket(); break;
            }
            socket.Options.Linger = TimeSpan.Zero;
        }

        /// <summary> 组播速率 (kbit/s)，只对 pgm/epgm 传输有效 </summary>
        public int MulticastRate
        {
            get { return socket.Options.MulticastRate; }
            set { socket.Options.MulticastRate = value; }
        }

        public void Bind(string endpoint) { socket.Bind(endpoint); }

        public void Connect(string endpoint) { socket.Connect(endpoint); }

        public void Subscribe(byte[] prefix)
        {
            Io(() => ((SubscriberSocket)socket).Subscribe(prefix));
            topics.Add(prefix);
        }

        public void Unsubscribe(byte[] prefix)
        {
            Io(() => ((SubscriberSocket)socket).Unsubscribe(prefix));
            topics.RemoveAll(t => Encoding.UTF8.GetString(t) == Encoding.UTF8.GetString(prefix));
        }

        public void SubscribeAll() { Subscribe(new byte[0]); }

        public void UnsubscribeAll()
        {
            foreach (byte[] t in topics.ToArray())
            {
                Unsubscribe(t);
            }
        }

        public void Send(byte[] buffer) { Io(() => socket.SendFrame(buffer)); }

        /// <summary> 在 timeout 内发出返回 true </summary>
        public bool Send(byte[] buffer, TimeSpan timeout) { bool sent = false; Io(() => sent = socket.TrySendFrame(timeout, buffer)); return sent; }

        /// <summary> 另一线程的调用：接收循环在两步之间让它先做 </summary>
        void Io(Action call)
        {
            Interlocked.Increment(ref waiting);
            try
            {
                lock (io) call();
            }
            finally
            {
                Interlocked.Decrement(ref waiting);
            }
        }

        /// <summary> 收一帧：超时 (timeout 不为 null 时) 返回 null；套接字被关闭时抛出 ZmqException </summary>
        public byte[] ReceiveFrame(TimeSpan? timeout)
        {
            lock (gate)
            {
                if (closed) throw new ZmqException("socket closed");
                receiving = true;
            }
            DateTime end = timeout.HasValue ? DateTime.UtcNow + timeout.Value : DateTime.MaxValue;
            try
            {
                while (true)
                {
                    // whole milliseconds only: NetMQ does not end a wait of a fraction of one
                    double left = Math.Min(Step.TotalMilliseconds, (end - DateTime.UtcNow).TotalMilliseconds);
                    TimeSpan wait = TimeSpan.FromMilliseconds(Math.Max(0, Math.Floor(left)));
                    byte[] frame;
                    while (Volatile.Read(ref waiting) > 0) Thread.Sleep(1);
                    lock (io)
                    {
                        if (socket.TryReceiveFrameBytes(wait, out frame)) return frame;
                    }
                    lock (gate)
                    {
                        if (closed) throw new ZmqException("socket closed");
                    }
                    if (DateTime.UtcNow >= end) return null;
                }
            }
            finally
            {
                lock (gate)
                {
                    receiving = false;
                    if (closed) socket.Dispose();
                }
            }
        }

        /// <summary> 收一帧到 buffer (不够大时换成新数组)，size 为收到的字节数 </summary>
        public byte[] Receive(byte[] buffer, out int size)
        {
            byte[] frame = ReceiveFrame(null);
            size = frame.Length;
            if (buffer == null || buffer.Length < frame.Length) buffer = new byte[frame.Length];
            Buffer.BlockCopy(frame, 0, buffer, 0, frame.Length);
            return buffer;
        }

        public void Close()
        {
            lock (gate)
            {
                if (closed) return;
                closed = true;
                if (!receiving) socket.Dispose();
            }
        }

        public void Dispose() { Close(); }
    }

    public static class SendReceiveExtensions
    {
        public static void Send(this ZmqSocket socket, string message, Encoding encoding)
        {
            socket.Send(encoding.GetBytes(message));
        }

        public static bool Send(this ZmqSocket socket, string message, Encoding encoding, TimeSpan timeout)
        {
            return socket.Send(encoding.GetBytes(message), timeout);
        }

        public static string Receive(this ZmqSocket socket, Encoding encoding)
        {
            return encoding.GetString(socket.ReceiveFrame(null));
        }

        public static string Receive(this ZmqSocket socket, Encoding encoding, TimeSpan timeout)
        {
            byte[] frame = socket.ReceiveFrame(timeout);
            return frame == null ? null : encoding.GetString(frame);
        }
    }
}
