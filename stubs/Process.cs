// Stand-in: the shell execution of System.Diagnostics.Process.Start (the Windows shell opening a
// folder or a link, or running a verb such as "properties" on a file). Mono does not hand these
// to a desktop program here, so a folder or link goes to xdg-open and a verb to the program of
// that name, both found on PATH (stubs/shell on this host). It shadows Process for the program's
// own namespace; everything else is handed on unchanged.
using System.Diagnostics;

namespace Drums4me;

internal static class Process
{
    public static System.Diagnostics.Process? Start(string fileName, string arguments)
        => System.Diagnostics.Process.Start(fileName, arguments);

    public static System.Diagnostics.Process? Start(ProcessStartInfo info)
    {
        if (info.UseShellExecute)
            info = new ProcessStartInfo(string.IsNullOrEmpty(info.Verb) ? "xdg-open" : info.Verb,
                "\"" + info.FileName + "\"") { UseShellExecute = false };
        return System.Diagnostics.Process.Start(info);
    }
}
