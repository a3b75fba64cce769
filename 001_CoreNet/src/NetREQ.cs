/*
 * Client side of a ZeroMQ request-reply exchange. Each Send call rebuilds the REQ socket. With no
 * load form it sends and waits inline; otherwise a worker thread does the exchange while a modal
 * LoadForm is shown. The fields logintext, OKTxt and lf carry the request, the reply and the form
 * between Send and that worker, which tells the form whether the reply came back. Send repeats the
 * whole cycle while the form asks for a retry.
 */
using System;
using System.Text;
using ZeroMQ;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Threading;
using CoreSYS;

namespace CoreNet
{
    public class NetREQ
    {
        public ZmqContext context;//上下文  
        public ZmqSocket sock;//服务器端口

        public  String Address;//套接字地址  tcp://127.0.0.1:55513
       
        /// <summary>
        /// Five-second timeout for normal exchanges and three minutes for those sent with isLeng.
        /// </summary>
        TimeSpan TimeSpanDis = new TimeSpan(0, 0, 5);
        TimeSpan TimeSpanLeag = new TimeSpan(0, 3, 0);
        CoreSYS.S logintext;

        CoreSYS.S OKTxt;
        Thread OKThread;
        pact.LoadForm lf;
    
        public NetREQ(String Address)
        {
            this.Address = Address;
            try
            {
                this.context = ZmqContext.Create();
            }
            catch (Exception ex)
            {
                MessageBox.Show(StringTable.LookupTable.GetString(230));
            }
            InitReq();
        }


        private void InitReq()
        {
            try
            {
                // A REQ socket left waiting for a reply cannot send again, so any old socket is
                // closed and a fresh one connected.
                if (sock != null)
                {
                    CloseSock();
                }
                sock = context.CreateSocket(SocketType.REQ);
                sock.MulticastRate = 1000;
                sock.Connect(Address);
            }
            catch (Exception ex)
            {

            }
            
        }

        private void CloseSock()
        {
            sock.Close();
            sock.Dispose();
            sock = null;
        }


        /// <summary>
        /// Returns null when the form ends without isOK, and the reply once one arrives or no retry
        /// is asked. Otherwise it loops and resends on a new socket.
        /// </summary>
        public CoreSYS.S Send(CoreSYS.S msg, bool isShowLoadForm = true, bool isLeng = false)
        {
            while (true)
            {
                InitReq();
                if (!isShowLoadForm)
                {
                    // The inline path has no timeout and blocks until the reply arrives.
                    return NetRuns(msg);
                }
                logintext = msg;
                if (isLeng)
                {
                    OKThread = new Thread(NetRunsLashenC);
                }
                else
                {
                    OKThread = new Thread(NetRunsLashen);
                }


                // Cleared before the form opens so a reply from an earlier call is never returned.
                OKTxt =null;
                lf = new pact.LoadForm(OKThread, sock, isLeng);
                lf.ShowDialog();
                if (!lf.isOK)
                {
                    return null;
                }

                if (OKTxt != null || !lf.is是否重试)
                {
                    return OKTxt;
                }
            }
        
        }

        private CoreSYS.S NetRuns(CoreSYS.S o)
        {
            try
            {
            sock.Send(o,Encoding.UTF8);
            return  ((String)sock.Receive(Encoding.UTF8));
            }
            catch (Exception ex)
            {
                // An empty string signals failure here, while the form path returns null.
                return "";
            }
        }



/// <summary>
/// 发送程序类,耗时操作
/// </summary>
        private void NetRunsLashen()
        {
            OKTxt = null;

            try
            {
                sock.Send(logintext ,Encoding.UTF8, TimeSpanDis);
                OKTxt = (String)sock.Receive(Encoding.UTF8, TimeSpanDis);
            }
            catch (Exception ex)
            {
            }

            // A timeout or an exception leaves OKTxt null, and ThreadClose(true) marks the
            // exchange as failed.
            if (OKTxt == null)
            {
                lf.ThreadClose(true);
                return;
            }

            lf.ThreadClose(false);
        }

        /// <summary>
        /// Same as NetRunsLashen but with the three-minute timeout.
        /// </summary>
        private void NetRunsLashenC()
        {
            OKTxt = null;

            try
            {
                sock.Send(logintext, Encoding.UTF8, TimeSpanLeag);
                OKTxt = sock.Receive(Encoding.UTF8, TimeSpanLeag);
            }
            catch (Exception ex)
            {
            }

            if (OKTxt == null)
            {
                lf.ThreadClose(true);
                return;
            }

            lf.ThreadClose(false);
        }



        /// <summary>
        /// The byte overloads reuse the current socket without rebuilding it and wait with no
        /// timeout.
        /// </summary>
        public CoreSYS.S Send(byte[] msg)
        {
            sock.Send(msg);
            return sock.Receive(Encoding.UTF8);
        }



        public byte[] SendByte(CoreSYS.S msg)
        {

            sock.Send(msg, Encoding.UTF8);
            return SetByte();
        }


        public byte[] SendByte(byte[] msg)
        {

            sock.Send(msg);
            return SetByte();
        }

        private byte[] SetByte()
        {
            // Receive buffer of 262144 bytes, cut to the size of the reply.
            var msg = new byte[1024 * 256];
            int sendResult;
            // sendResult receives the number of bytes actually read, which the resize then uses.
            msg = sock.Receive(msg, out sendResult);
            Array.Resize(ref msg, sendResult);
            return msg;
        }
    }
}
