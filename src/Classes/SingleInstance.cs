using System.IO.Pipes;
using System.Text;

namespace Drums4me.Classes;

/// <summary>Keeps one app per session and hands files handed in from Explorer to the running one.</summary>
internal sealed class SingleInstance : IDisposable
{
    /// <summary>Same name in both apps — not to be changed without the other.</summary>
    private const string Name = "drums4me.SingleInstance";

    private const int ConnectTimeoutMs = 3_000;

    private readonly Mutex _mutex;
    private readonly CancellationTokenSource _stop = new();

    public SingleInstance()
    {
        // The mutex, not the pipe, decides who is first — two starts racing at
        // once would each see the pipe missing and come up as first.
        _mutex = new Mutex(true, @"Local\" + Name, out bool created);
        // Ownership is taken at construction; only the creator holds the mutex and may release it.
        IsFirst = created;
    }

    /// <summary>True for the only app running for the user.</summary>
    public bool IsFirst { get; }

    /// <summary>
    /// Hands a path to the first app and returns true on success, false when no
    /// first app answers. Blocking and quick — called before anything heavy loads.
    /// </summary>
    public static bool TrySendToFirst(string? path)
    {
        try
        {
            using var client = new NamedPipeClientStream(
                ".", Name, PipeDirection.Out, PipeOptions.CurrentUserOnly);
            // Throws TimeoutException after 3 s when no first app listens, which the catch below
            // turns into false.
            client.Connect(ConnectTimeoutMs);

            // Cede focus to the receiving process — without this the fresh
            // process's own activation request is refused and the first app
            // stays behind other windows.
            if (NativeMethods.GetNamedPipeServerProcessId(client.SafePipeHandle, out uint serverProcess))
                NativeMethods.AllowSetForegroundWindow(serverProcess);

            // A null path goes out as zero bytes, which the listener turns back into null.
            byte[] bytes = Encoding.UTF8.GetBytes(path ?? string.Empty);
            client.Write(bytes, 0, bytes.Length);
            // The message ends when the client closes the pipe; the listener reads to end of
            // stream, so no length prefix is sent.
            client.Flush();
            return true;
        }
        catch (Exception ex) when (ex is TimeoutException or IOException or UnauthorizedAccessException)
        {
            return false;
        }
    }

    /// <summary>Receives handed-in paths until disposed; <paramref name="onMessage"/> runs on a pool thread.</summary>
    public void Listen(Action<string?> onMessage) => _ = ListenAsync(onMessage, _stop.Token);

    private static async Task ListenAsync(Action<string?> onMessage, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            try
            {
                // Only one server instance exists at a time, so a second sender waits until the
                // current message is handled.
                using var server = new NamedPipeServerStream(
                    Name, PipeDirection.In, 1, PipeTransmissionMode.Byte,
                    PipeOptions.CurrentUserOnly | PipeOptions.Asynchronous);

                await server.WaitForConnectionAsync(token).ConfigureAwait(false);

                string text;
                using (var reader = new StreamReader(server, Encoding.UTF8))
                    text = await reader.ReadToEndAsync(token).ConfigureAwait(false);

                // onMessage runs on the listener loop, so the next sender is not accepted until it
                // returns.
                onMessage(text.Length == 0 ? null : text);
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                // One failed connection must not kill the listener — back off a
                // little so a broken pipe cannot spin at 100 % CPU.
                await Task.Delay(200, CancellationToken.None).ConfigureAwait(false);
            }
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _stop.Cancel();
        _stop.Dispose();

        // ReleaseMutex is only valid for the owning thread; a second app never owned the mutex, so
        // it only disposes it.
        if (IsFirst) _mutex.ReleaseMutex();
        _mutex.Dispose();
    }
}
