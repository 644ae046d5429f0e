/*
 * Helpers shared by the tests. DemoServer copies the demo data to a temp folder, starts the server
 * under mono on a free loopback port and waits for it to start listening; Demo copies folders,
 * starts processes with an optional LAUNCHER_URL, reads their output, steps the in-process player
 * loop and captures console output. Parallel runs are off, as the tests share the static player
 * loop, the console and the process environment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The server stand-in on a free loopback port, serving a fresh copy of the demo data.
sealed class DemoServer : IDisposable
{
  public static readonly string Root = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "/../../../..");
  /// <summary>
  /// Field initializers run before the constructor body, so the data copy exists when editData
  /// edits it.
  /// </summary>
  public readonly string Url = $"http://127.0.0.1:{FreePort()}/", Data = Demo.CopyOf(Root + "/example/data", SearchOption.AllDirectories);
  private readonly StringBuilder log = new StringBuilder();
  private readonly Process process;

  public DemoServer(Action<string> editData = null)
  {
    editData?.Invoke(Data);
    process = Demo.Start("mono", $"Server.exe {Url} {Data}", AppDomain.CurrentDomain.BaseDirectory);
    process.OutputDataReceived += (_, e) => { lock (log) log.AppendLine(e.Data); };
    process.BeginOutputReadLine();
    while (!Log.Contains("Serving") && !process.HasExited) Thread.Sleep(50);
  }

  public string Log { get { lock (log) return log.ToString(); } }

  public void Dispose() => process.Kill();

  public static int FreePort()
  {
    var socket = new TcpListener(IPAddress.Loopback, 0);
    socket.Start();
    int port = ((IPEndPoint)socket.LocalEndpoint).Port;
    socket.Stop();
    return port;
  }
}

static class Demo
{
  public static string CopyOf(string folder, SearchOption option)
  {
    string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    foreach (string file in Directory.GetFiles(folder, "*", option))
    {
      // The substring keeps the leading separator: folder /d and file /d/files/a.txt give copy +
      // /files/a.txt.
      Directory.CreateDirectory(Path.GetDirectoryName(copy + file.Substring(folder.Length)));
      File.Copy(file, copy + file.Substring(folder.Length));
    }
    return copy;
  }

  public static Process Start(string file, string arguments, string folder, string launcherUrl = null)
  {
    var info = new ProcessStartInfo(file, arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
    // Without a URL the child inherits this process's environment, including any LAUNCHER_URL a
    // test set earlier.
    if (launcherUrl != null) info.EnvironmentVariables["LAUNCHER_URL"] = launcherUrl;
    return Process.Start(info);
  }

  // What the process prints until it ends, or until a line holds the text.
  public static string Read(Process process, string until = null)
  {
    var output = new StringBuilder();
    Task.Run(() =>
    {
      for (string line; (line = process.StandardOutput.ReadLine()) != null;)
      {
        output.AppendLine(line);
        // With until set, reading stops at the first matching line and the process is left
        // running.
        if (until != null && line.Contains(until)) break;
      }
    }).Wait(TimeSpan.FromSeconds(60));
    // Without until, the process must exit within 10 seconds.
    Assert.True(until != null || process.WaitForExit(10000), output + "(still running)");
    return output.ToString();
  }

  // Runs the player loop in this process for a while, or until the condition holds.
  public static void Frames(double seconds, Func<bool> until = null)
  {
    for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end && until?.Invoke() != true; Thread.Sleep(10)) PlayerLoop.Frame();
  }

  // What the scripts print through the action.
  public static string Printed(Action action)
  {
    var printed = new StringWriter();
    var console = Console.Out;
    Console.SetOut(printed);
    try { action(); }
    finally { Console.SetOut(console); }
    return printed.ToString();
  }
}
