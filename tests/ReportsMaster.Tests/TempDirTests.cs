using System;
using System.IO;

/// <summary>
/// Tests that work in a folder of their own under the system's temp folder, deleted after each test.
/// </summary>
public abstract class TempDirTests : IDisposable
{
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "rm-" + Guid.NewGuid().ToString("N"));

    protected TempDirTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }
}
