namespace CoreSYS
{
    /// <summary> 四舍五入方式 </summary>
    public enum RoundType
    {
        传统四舍五入,
        银行家舍入,
    }

    /// <summary> 尾数平差方式 </summary>
    public enum LeveType
    {
        不平差,
        最大值平差,
        等权平差,
    }

    /// <summary> a 与 b 是否同组 </summary>
    public delegate bool FenZuFun<T>(T a, T b);

    /// <summary> a 与 b 是否同组, i 为 b 的下标, j 为组的下标 </summary>
    public delegate bool FenZuFun2<T>(T a, T b, int i, int j);

    /// <summary> a 是否排在 b 之后 </summary>
    public delegate bool PXOBJ<T>(T a, T b);

    /// <summary> 线程任务对每个对象运行的函数 </summary>
    public delegate void RunObjectFun(object obj);

    /// <summary> 线程任务完成一个对象后的消息 </summary>
    public delegate void TaskOKEvent(int okNum, int count, object obj);
}

namespace NorvaFen
{
    /// <summary> 进度处理函数, report 报告百分比并返回是否取消 </summary>
    public delegate void ProgFun(System.Func<int, bool> report);

    /// <summary> 逐项处理函数, 返回 false 时停止 </summary>
    public delegate bool ForFun<T>(T obj, int index, bool cancellationPending);
}

namespace CoreNet
{
    /// <summary> HttpServerOp 收到请求 </summary>
    public delegate void Request(System.Net.HttpListenerRequest request, System.Net.HttpListenerResponse response, System.Security.Principal.IPrincipal user);

    /// <summary> NetREP 收到请求 msg (可改写), 返回回复 </summary>
    public delegate CoreSYS.S DelREP(ref string msg);

    /// <summary> NetREP 在界面线程上处理请求 </summary>
    public delegate void DelREPMsg(ref string msg);

    /// <summary> NetSUB 收到一条消息 (可改写) </summary>
    public delegate void DelReceive(ref string msg);
}
