/*
 * Handles one incoming request on a ZeroMQ reply socket. It reads a UTF-8 string and passes it by
 * ref to the worker-thread handler. It then marshals the possibly modified string to the UI
 * control, where the form handler's result becomes the reply.
 */
using System.Text;
using ZeroMQ;
using Newtonsoft.Json;
using System.Windows.Forms;
using CoreSYS;

namespace CoreNet
{
    public partial class NetREP : NetBase
    {
        Control contorl;

        public event DelREP RepEventThread;
        public event DelREP RepEventForm;
        public override void NetWork()
        {
            CoreSYS.S datastr;
            string onestr = sock.Receive(Encoding.UTF8);

            if (RepEventThread != null)
            {
                datastr = RepEventThread(ref onestr);
                // A REP socket takes exactly one send per receive, so the thread handler replies
                // only when the form path will not.
                if (contorl == null || RepEventForm == null)
                    SendText(datastr);
            }

            if (contorl != null)
            {
                // Invoke blocks until the UI thread has run the form handler, so its reply goes
                // out before NetWork returns.
                contorl.Invoke(new DelREPMsg(RepEventFormF), new object[] { onestr });
            }
        }


        private void RepEventFormF(ref string onestr)
        {
            if (RepEventForm != null)
            {
                CoreSYS.S datastr = RepEventForm(ref onestr);
                SendText(datastr);
            }
        }
    }
}
