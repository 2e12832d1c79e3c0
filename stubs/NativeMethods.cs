// Stand-in: the Windows API calls of the program (kernel32/user32), which this host lacks.
using Microsoft.Win32.SafeHandles;

namespace Drums4me.Classes;

internal static class NativeMethods
{
    private static uint _executionState;

    /// <summary>The server's process is not known for these pipes: false, as Windows answers on failure.</summary>
    public static bool GetNamedPipeServerProcessId(SafePipeHandle pipe, out uint serverProcessId)
    {
        serverProcessId = 0;
        return false;
    }

    /// <summary>Any window may come to the front here.</summary>
    public static bool AllowSetForegroundWindow(uint processId) => true;

    /// <summary>Keeps the requested state and returns the previous one, as Windows does.</summary>
    public static uint SetThreadExecutionState(uint flags)
    {
        uint previous = _executionState;
        _executionState = flags;
        return previous;
    }

    /// <summary>False while a modal dialog of the program is open, as Windows disables the other windows then.</summary>
    public static bool IsWindowEnabled(IntPtr window)
        => Control.FromHandle(window) is { Enabled: true }
           && !Application.OpenForms.Cast<Form>().Any(form => form.Modal);
}
