using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

/// <summary>
/// The transmitter stand-in (stubs/HartDevice) attached to a pseudo-terminal by socat, as the
/// README starts it; Port is the pty's path.
/// </summary>
public sealed class Transmitter : IDisposable
{
    static int next;
    readonly Process socat;
    public readonly string Port;
    /// <summary>The stand-in's log: one line a request, "<address> cmd <n> [<data>] -> rc ...".</summary>
    public readonly List<string> Log = new List<string>();

    public Transmitter(string options = "--type MPT3")
    {
        Port = "/tmp/ttyHART" + Process.GetCurrentProcess().Id + "_" + Interlocked.Increment(ref next);
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HartDevice.exe");
        socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 \"EXEC:mono " + exe + " " + options + "\"")
        {
            UseShellExecute = false,
            RedirectStandardError = true
        });
        socat.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (Log) Log.Add(e.Data); };
        socat.BeginErrorReadLine();
        for (int i = 0; i < 100 && !File.Exists(Port); i++)
            Thread.Sleep(50);
        Thread.Sleep(500);
    }

    public void Dispose()
    {
        try { socat.Kill(); } catch (InvalidOperationException) { }
        socat.WaitForExit();
    }
}
