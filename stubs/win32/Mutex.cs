// Stand-in for the Windows named kernel mutex that Module1.main uses to keep one copy of the program
// running. Mono keeps named mutexes inside one process, so here the name is a lock file in the temp
// folder and ownership is a lock on it (fcntl under Mono), which every process sees and which the
// system drops when the owner exits. Declared in the global namespace, it takes the place of
// System.Threading.Mutex for Module1 only.
using System.IO;

internal class Mutex
{
    readonly string _path;
    FileStream _file;

    public Mutex(bool initiallyOwned, string name)
    {
        _path = Path.Combine(Path.GetTempPath(), "mutex-" + name.Replace('/', '_').Replace('\\', '_').Replace(':', '_'));
        if (initiallyOwned) { WaitOne(0, false); }
    }

    /// <summary>名前のロックを取れたら true (待たずに調べるだけ)。</summary>
    public bool WaitOne(int millisecondsTimeout, bool exitContext)
    {
        if (_file != null) { return true; }
        FileStream file = new FileStream(_path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
        try
        {
            file.Lock(0, 1);
        }
        catch (IOException)
        {
            file.Close();
            return false;
        }
        _file = file;
        return true;
    }

    public void Close()
    {
        if (_file != null) { _file.Close(); _file = null; }
    }
}
