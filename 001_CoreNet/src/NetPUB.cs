/*
 * Publisher fixes three Send overloads that report success instead of throwing. NetPUB puts the
 * text as UTF-8, or the bytes, on its ZeroMQ socket and turns any exception into false.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZeroMQ;

namespace CoreNet
{
    public abstract class Publisher
    {
        public string Address;
        public abstract bool Send(ref string text);

        public abstract bool Send(CoreSYS.S text);

        public abstract bool Send(params byte[] byts);
    }

    public partial class NetPUB : Publisher
    {
        public ZmqContext context;
        public ZmqSocket sock;

        public override bool Send(ref string msg)
        {
            try
            {
                // Processes queued window messages first, which can run other UI event handlers
                // before the send happens.
                Application.DoEvents();
                sock.Send(msg, Encoding.UTF8);
            }
            catch (Exception)
            {
                // Any failure, including one raised during DoEvents, is reported as false, and the
                // exception itself is discarded.
                return false;
            }
            return true;
        }

        public override bool Send(CoreSYS.S msg)
        {
            try
            {
                Application.DoEvents();
                sock.Send((string)msg, Encoding.UTF8);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public override bool Send(params byte[] byts)
        {
            try
            {
                Application.DoEvents();
                sock.Send(byts);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
