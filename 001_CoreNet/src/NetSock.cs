using System;
using System.Threading;
using System.Windows.Forms;
using CoreSYS;
using ZeroMQ;

namespace CoreNet
{
    public partial class NetBase
    {
        /// <summary>
        /// 创建上下文与收发线程 (Run 启动, End 结束)
        /// </summary>
        public NetBase()
        {
            context = ZmqContext.Create();
            thre = new ThreadOp(GetType().Name, ThreadWork, 10, 0, ThreadPriority.Normal);
        }
    }

    public partial class NetREP
    {
        /// <summary>
        /// 应答服务
        /// </summary>
        /// <param name="address">绑定地址 如 tcp://127.0.0.1:55513</param>
        /// <param name="control">RepEventForm 在该控件的界面线程上运行; 为 null 时只由 RepEventThread 回复</param>
        public NetREP(string address, Control control = null)
        {
            contorl = control;
            sock = context.CreateSocket(SocketType.REP);
            sock.Bind(address);
        }
    }

    public partial class NetSUB
    {
        /// <summary>
        /// 订阅端
        /// </summary>
        /// <param name="address">发布端地址 如 tcp://127.0.0.1:55514</param>
        /// <param name="subID">订阅的主题, 逗号分隔; "" 为全部</param>
        /// <param name="control">OnReceiveEventForm 在该控件的界面线程上运行</param>
        public NetSUB(string address, string subID = "", Control control = null)
        {
            Address = address;
            _c_OnReceiveFrom = control;
            try
            {
                sock = context.CreateSocket(SocketType.SUB);
                sock.Connect(address);
                SubID = subID;
                isInitOk = true;
            }
            catch (Exception)
            {
            }
        }
    }

    public partial class NetPUB
    {
        /// <summary>
        /// 发布端
        /// </summary>
        /// <param name="address">绑定地址 如 tcp://127.0.0.1:55514</param>
        public NetPUB(string address)
        {
            Address = address;
            context = ZmqContext.Create();
            sock = context.CreateSocket(SocketType.PUB);
            sock.Bind(address);
        }
    }
}
