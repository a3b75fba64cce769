/*
 * Shares a ZeroMQ context and socket with subclasses and sends UTF-8 text or raw bytes straight on
 * that socket. It drives subclasses through a worker thread: Run starts it, End closes it, and
 * each pass calls the overridable NetWork, whose loops watch isStop.
 */
using System.Text;
using ZeroMQ;

namespace CoreNet
{
    public partial class NetBase
    {
        public ZmqContext context;

        public ZmqSocket sock;

        /// <summary>
        /// Checked by the NetWork loops; setting it true ends a receive loop after its current
        /// message.
        /// </summary>
        public bool isStop = false;

        public CoreSYS.ThreadOp thre;

        public static string GetIp(int prot)
        {
            var ips = HttpServerOp.GetIPPublic(prot, true);
            string all = "";
            foreach (var item in ips)
            {
                all += item + "\n";
            }
            // Drops the final newline, so addresses a and b become a, a newline, then b, with
            // nothing after.
            all = all.Substring(0, all.Length - 1);
            return all;
        }

        #region 发送数据

        public void SendText(ref string msg)
        {
            sock.Send(msg, Encoding.UTF8);
        }

        public void SendText(CoreSYS.S msg)
        {
            sock.Send((string)msg, Encoding.UTF8);
        }

        public void SendBits(byte[] byts)
        {
            sock.Send(byts);
        }

        #endregion 发送数据

        #region 开始与结束

        public void Run()
        {
            thre.Start();
        }

        public void End()
        {
            thre.Close();
        }

        #endregion 开始与结束

        #region 线程

        /// <summary>
        /// Returns false, so ThreadOp calls NetWork again until End: NetREP answers one request per
        /// call, and NetSUB's receive loop is entered anew after it breaks.
        /// </summary>
        private bool ThreadWork(string o)
        {
            NetWork();
            return false;
        }

        public virtual void NetWork()
        {
        }

        #endregion 线程
    }
}
