using System;
using System.IO;
using UnityEngine;

namespace BELROREL
{
  public static class Constant
  {
    /// <summary>The launcher's exe and process name.</summary>
    public const string ProjectName = "MasterLauncher";
    /// <summary>The base name of the download config, saved as ConfigName_gametype.</summary>
    public const string ConfigName = "LauncherConfig";

    /// <summary>The folder of the launcher's exe, ending with a separator.</summary>
    public static string GetDirectory => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

    /// <summary>The web API's base URL, from the setting LAUNCHER_URL, ending with '/'.</summary>
    public static string GetURL => (Environment.GetEnvironmentVariable("LAUNCHER_URL") ?? "http://localhost:8080/").TrimEnd('/') + "/";

    public static void Quit() { Application.Quit(); }
  }
}
