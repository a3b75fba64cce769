using PELVILIA.Browser;

namespace PELVILIA
{
    // PELVILIABrowser's events, as it raises them
    public delegate void eventQuit();

    public delegate void OpenNewWindow(string url, bool isSelect, int openType, BrowserExtendedNavigatingEventArgs e);

    public delegate void StartNavigate(string url);

    public delegate void TileChanged(string title);

    public delegate void LoadOK();

    public delegate void Navigate();

    public delegate void StatusTextChanged(string text);

    public delegate void ProgressChanged(long current, long maximum, string text);
}
