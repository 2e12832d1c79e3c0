// Stand-in: a named System.Threading.Mutex shared between processes. Mono does not share named
// mutexes between processes, so this one takes a lock on a lock file in the temp folder, which
// Mono does share. It shadows System.Threading.Mutex for the program's own namespace.
namespace Drums4me;

internal sealed class Mutex : IDisposable
{
    private FileStream? _file;

    public Mutex(bool initiallyOwned, string name, out bool createdNew)
    {
        string file = Path.Combine(Path.GetTempPath(),
            string.Join("_", name.Split([.. Path.GetInvalidFileNameChars(), '\\'])) + ".lock");
        _file = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
        try
        {
            _file.Lock(0, 1);
            createdNew = true;
            if (!initiallyOwned)
                ReleaseMutex();
        }
        catch (IOException)
        {
            createdNew = false;
        }
    }

    public void ReleaseMutex() => _file?.Unlock(0, 1);

    public void Dispose()
    {
        _file?.Dispose();
        _file = null;
    }
}
