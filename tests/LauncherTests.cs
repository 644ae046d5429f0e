/*
 * End-to-end tests of the launcher. Most start the built launcher as its own process in a fresh
 * copy of its folder, pointed at a DemoServer through LAUNCHER_URL, and check its printed output,
 * the files it leaves and the requests the server logged. Two load the scene in this process
 * instead and step frames with Demo.Frames.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;
using Xunit;

public class LauncherTests
{
  // A fresh launcher folder: the player, the scripts and their libraries, as the example's build leaves them.
  static string NewLauncher() => Demo.CopyOf(DemoServer.Root + "/example/bin/Debug/net48", SearchOption.TopDirectoryOnly);

  static Process Launch(string folder, string url, string argument = "-accesscode&1001&-membercode&42&-gametype&4")
  {
    return Demo.Start(Path.Combine(folder, "MasterLauncher"), argument, folder, url);
  }

  [Fact]
  public void GoodArgumentDownloadsTheGameAndStartsIt()
  {
    using (var server = new DemoServer())
    {
      string launcher = NewLauncher(), files = server.Data + "/files";
      Directory.CreateDirectory(launcher + "/4");
      File.Copy(files + "/4/readme.txt", launcher + "/4/readme.txt");
      File.WriteAllText(launcher + "/4/old.txt", "stale");
      // readme.txt is already in place, old.txt is a file the server doesn't list, and the third
      // entry points outside the folder; the asserts below expect readme kept without a new
      // download, old.txt deleted and outside.txt untouched.
      File.WriteAllLines(launcher + "/LauncherConfig_4", new[] { "4/readme.txt,x,1", "4/old.txt,x,5", "../outside.txt,x,1" });
      File.WriteAllText(launcher + "/../outside.txt", "not the launcher's");

      Assert.Contains("[Game] started with 1001 42", Demo.Read(Launch(launcher, server.Url)));
      foreach (string file in Directory.GetFiles(files + "/4", "*", SearchOption.AllDirectories))
        Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(launcher + file.Substring(files.Length)));
      Assert.False(File.Exists(launcher + "/4/old.txt"));
      Assert.True(File.Exists(launcher + "/../outside.txt"));
      Assert.Contains("4/cards/deck.txt,", File.ReadAllText(launcher + "/LauncherConfig_4"));
      Assert.DoesNotContain("GET /files/4/readme.txt", server.Log);
      Assert.Contains("POST /launcher/notice launcher=1", server.Log);
      Assert.Contains("GET /files/banner.png", server.Log);
    }
  }

  [Fact]
  public void MissingOrGarbledArgumentQuits()
  {
    foreach (string argument in new[] { "", "-accesscode&x&-membercode&42&-gametype&4" })
      Assert.Contains("[MessageBox] 홈페이지에서 실행해야 합니다.", Demo.Read(Launch(NewLauncher(), null, argument)));
  }

  [Fact]
  public void NewerVersionOpensTheUpdatePageAndQuits()
  {
    // Each 1.0 in version.json becomes 1.5 before the server starts, newer than the stub's
    // Application.version of 1.0.
    using (var server = new DemoServer(data => File.WriteAllText(data + "/version.json", File.ReadAllText(data + "/version.json").Replace("1.0", "1.5"))))
    {
      string launcher = NewLauncher();
      Assert.Contains("[OpenURL] http://localhost:8080/update", Demo.Read(Launch(launcher, server.Url)));
      Assert.False(Directory.Exists(launcher + "/4"));
    }
  }

  [Fact]
  public void UnreachableServerShowsTheErrorSymbolAndASecondLauncherQuits()
  {
    // FreePort's port has nothing listening, so the launcher's requests fail; it stays running, as
    // the second launcher is expected to find it running.
    var first = Launch(NewLauncher(), $"http://127.0.0.1:{DemoServer.FreePort()}/");
    try
    {
      Assert.Contains("[MessageBox] NETWORK_ERROR", Demo.Read(first, "NETWORK_ERROR"));
      Assert.Contains("[MessageBox] 런처가 이미 실행중입니다.", Demo.Read(Launch(NewLauncher(), null)));
    }
    finally { first.Kill(); }
  }

  [Fact]
  public void GameButtonsOpenWithTheVersionDataAndAskForLogin()
  {
    using (var server = new DemoServer())
    {
      // Read by Constant.GetURL in this process; the setting stays for later tests in the same
      // run.
      Environment.SetEnvironmentVariable("LAUNCHER_URL", server.Url);
      var buttons = Program.LoadScene()._gameBtnList.Select(b => b.GetComponent<Button>()).ToArray();
      Demo.Frames(10, () => buttons.All(b => b.interactable));

      Assert.All(buttons, b => Assert.True(b.interactable));
      Assert.Contains("[MessageBox] 올바른 로그인 정보가 아닙니다.", Demo.Printed(buttons[0].onClick.Invoke));
    }
  }

  [Fact]
  public void FailedDownloadShowsTheErrorAndSavesNoConfig()
  {
    // Constant.GetDirectory is this process's base folder here, so the launcher would write its
    // config beside the test assembly.
    string url = $"http://127.0.0.1:{DemoServer.FreePort()}/", config = AppDomain.CurrentDomain.BaseDirectory + "/LauncherConfig_7";
    Environment.SetEnvironmentVariable("LAUNCHER_URL", url);
    var launcher = Program.LoadScene();
    Demo.Frames(1);
    // Set after the first frames, so the launcher's Start has already run when the version data is
    // replaced.
    ScriptTests.Set(launcher, "_versionData", new JsonVersion { downloaddomain = url, targetGameType = 7 });
    var files = new[] { new JsonDownloadSet { filepath = "7/a.txt", hash = "x", size = 1 } };
    // DownloadRoutine is private and takes the file list, here with downloaddomain pointing at a
    // port with nothing listening.
    var download = (IEnumerator)typeof(MasterLauncher).GetMethod("DownloadRoutine", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(launcher, new object[] { files });

    Assert.Contains("[MessageBox] NETWORK_ERROR", Demo.Printed(() => { launcher.StartCoroutine(download); Demo.Frames(5, () => File.Exists(config)); }));
    Assert.False(File.Exists(config));
  }
}
