/*
 * Runs a Windows launcher. Awake sizes the native window, quits if another launcher process
 * exists, relaunches elevated when not an administrator, and parses login and game type from the
 * one command-line argument. Start posts version and notice requests, and once both replies have
 * set their flags AllAPIDone shows the UI and calls LoginAndDownload. That fetches the file list,
 * and DownloadRoutine compares it with local MD5 hashes, deletes stale entries from the saved
 * config and downloads the rest one at a time. OnDownloadEnd then saves the new config and
 * LauncherEndRoutine starts the game executable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using Newtonsoft.Json.Linq;

using BELROREL;
using BELROREL.WINAPI;
using BELROREL.Network;
using Process = System.Diagnostics.Process;

using Debug = UnityEngine.Debug;

/// <summary>
/// Parsed reply of launcher/version; targetlist fills the game buttons by index and names each
/// game's executable, and targetGameType is written by LoginAndDownload to pick the config file and
/// executable.
/// </summary>
public class JsonVersion
{
  public float  ver;
  public string updatepage;

  public string downloaddomain;
  public string iddomain;
  public string pwdomain;
  public string joindomain;

  public JsonGameListSet[] targetlist;

  public int targetGameType;
}

/// <summary>
/// Only accessCode and memberCode are filled, from the command line in ReadArguments, and both are
/// passed on to the game executable.
/// </summary>
public class JsonLogin
{
  public int result;
  public int memberCode;
  public int accessCode;

  public long memberGold;
  public long memberBall;

  public string memberNick;
  public int limitPoint;
}

/// <summary>
/// One entry of the launcher/downloadpath reply: filepath is relative to Constant.GetDirectory and
/// is appended to downloaddomain, hash is compared with getMD5HashValue output, and size drives
/// progress.
/// </summary>
public class JsonDownloadSet
{
  public string filepath;
  public string hash;
  public long size;
}

/// <summary>
/// target is the executable path, relative to Constant.GetDirectory, that LauncherEndRoutine starts
/// for this gametype.
/// </summary>
public class JsonGameListSet
{
  public int gametype;
  public string tablename;
  public string target;
}

/// <summary>
/// Only banner is read, as the image URL for the background and the banner.
/// </summary>
public class JsonNotice
{
  public string title;
  public string context;
  public string banner;
}

public class GameTypeResource : MonoBehaviour
{
  [Header("Matgo Resource")]
  public Sprite matgo_logo;
  public Sprite matgo_bar_guage;
  public Sprite matgo_bg_guage;
  public Sprite matgo_btn_exit;
  public Sprite matgo_btn_fold;

  [Header("Other Resource")]
  public Sprite logo;
  public Sprite bar_guage;
  public Sprite bg_guage;
  public Sprite btn_exit;
  public Sprite btn_fold;

  [Header("Sprite Object")]
  public GameObject obj_logo;
  public GameObject obj_bar_guage;
  public GameObject obj_bg_guage;
  public GameObject obj_btn_exit;
  public GameObject obj_btn_fold;

  /// <summary>
  /// MATGO gets its own sprite set; every other value, including ints outside GAMETYPE, takes the
  /// default set. obj_logo must carry a SpriteRenderer and the other four objects an Image.
  /// </summary>
  public void Setting(MasterLauncher.GAMETYPE gameType)
  {
    switch (gameType)
    {
      case MasterLauncher.GAMETYPE.MATGO:
      obj_logo.GetComponent<SpriteRenderer>().sprite = matgo_logo;
      obj_bar_guage.GetComponent<Image>().sprite     = matgo_bar_guage;
      obj_bg_guage.GetComponent<Image>().sprite      = matgo_bg_guage;
      obj_btn_exit.GetComponent<Image>().sprite      = matgo_btn_exit;
      obj_btn_fold.GetComponent<Image>().sprite      = matgo_btn_fold;
      break;
      default:
      obj_logo.GetComponent<SpriteRenderer>().sprite = logo;
      obj_bar_guage.GetComponent<Image>().sprite     = bar_guage;
      obj_bg_guage.GetComponent<Image>().sprite      = bg_guage;
      obj_btn_exit.GetComponent<Image>().sprite      = btn_exit;
      obj_btn_fold.GetComponent<Image>().sprite      = btn_fold;
      break;
    }
  }
}

public class MasterLauncher : MonoBehaviour
{
  /// <summary>
  /// Values match the integer from the -gametype argument and the gametype field of the server
  /// lists; ReadArguments casts any int to this enum.
  /// </summary>
  public enum GAMETYPE {
        BLACKJACK = 1, 
        BACCARAT  = 2, 
        BADUGI    = 3,
        MATGO     = 4,
        HOLDEM    = 5,
    }

    [Header("Config")]
    [SerializeField] private int _launcherCode;

    [Header("UI")]
    public Slider loadingSlider;
    public Button closeBtn;
    public Button minimizeBtn;

    [Header("Other")]
    public UI_DragPanel   dragPanel;
    public UI_Banner      banner;
    public UI_PanelInput  inputPanel;
    public Graphic_GameBtn[] _gameBtnList;

    [Space]
    public GameObject canvas;
    public GameObject spr;

    public RawImage backImg;
    public Text     testText;
    public Text     testLog;
    public Button   testLogBtn;

    public GameTypeResource gameTypeResource;

    /// <summary>
    /// Set from the -gametype argument and used for the automatic download once version and notice
    /// data are in.
    /// </summary>
    public int gameType;

    /// <summary>
    /// Prepends each message so the newest appears first in testLog.
    /// </summary>
    private void TestLog(object log) { testLog.text = log + "\n" + testLog.text; }
    private Window      window;
    private JsonVersion _versionData;
    private JsonLogin   _loginData;

    /// <summary>
    /// Holds "filepath,hash,size" lines for every in-directory entry of the latest server list; it
    /// is rebuilt on each DownloadRoutine pass and written out by SaveDownloadConfig.
    /// </summary>
    private List<string> _downloadedConfig = new List<string>();
  
    /// <summary>
    /// Written by OnDownloadAsyncComplete on the WebClient completion event and polled by
    /// DownloadRoutine; downloads run one at a time, so one pair of flags serves them all.
    /// </summary>
    private bool _dataFileDownloadComplete, _dataFileDownloadFailed;


    private void OnEnable()  { window?.SetWindowSize(1280, 720, true); }
    private void OnDisable() { window?.SetWindowSize(1,    1,   true); }

    private void Awake()
    {
      // Starts with the canvas hidden and spr shown; AllAPIDone swaps them once version and notice
      // data have arrived.
      testText.gameObject.SetActive(false);
      canvas.SetActive(false);
      spr.SetActive(true);

      InitializeWindow();

      // The window is created first so these checks can show message boxes. Application.Quit does
      // not return early, so the steps after a quit request still run in this frame.
      CheckDuplicatedExecution();
      SetAdministrator();

      // Without valid arguments both spr and the canvas are hidden and the window shrinks to 1x1
      // while the app quits.
      if(ReadArguments()) window?.SetWindowSize(1280, 720, true);
      else
      {
        canvas.SetActive(false);
        spr.SetActive(false);
        window?.SetWindowSize(1,    1,   true);
      }

      return;

      void InitializeWindow()
      {
        TestLog("Init 1, InitializeWindow");

        var resolution = Screen.currentResolution;
        window = new Window();

        window.Initialize(resolution.width, resolution.height);
      }

      void CheckDuplicatedExecution()
      {
        TestLog("Chekc 2, CheckDuplicatedExcution");

        // The launcher's own process is counted, so two or more means another instance is running.
        if(Process.GetProcessesByName(Constant.ProjectName).Length >= 2)
        {
          window?.MessageBox("런처가 이미 실행중입니다.");

          Application.Quit();
        }
      }

      void SetAdministrator()
      {
        TestLog("Chekc 3, SetAdministrator");

        if(IsAdministrator()) return;

        try
        {
          // Starts the same executable through the shell with the runas verb, which requests
          // elevation, and passes the original arguments without the program path, each wrapped in
          // quotes; this copy then quits. If the start throws, for example because elevation is
          // declined, the exception is swallowed and this unelevated copy keeps running.
          Process.Start(new ProcessStartInfo() { UseShellExecute = true, 
                                                      FileName = Constant.GetDirectory + "\\" + Constant.ProjectName + ".exe",
                                                     Arguments = string.Join(" ", Environment.GetCommandLineArgs().Skip(1).Select(a => "\"" + a + "\"")),
                                           WorkingDirectory = Environment.CurrentDirectory,
                                                        Verb = "runas", CreateNoWindow = true });
          Application.Quit();
        }
        catch { }
      }

      bool IsAdministrator()
      {
        WindowsIdentity identity = WindowsIdentity.GetCurrent();
        return identity != null && new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
      }
    }

    private void Start() 
    {
      AddUIEvents();
      VersionCheckProcess();
      UpdateNoticeList();
    }

    private void VersionCheckProcess()
    {
      TestLog("Check 4, VersionCheckProcess");

      // Posts launcher=0. A reply that does not parse returns without setting verCheck, so
      // AllAPIDoneCheck never starts the download.
      TR.Send(new NetworkWebApi(Constant.GetURL + "launcher/version").AddField("launcher", 0).SendPostWebRequest(),
      (data) => 
      {
        var json = TR.TryParseJObject<JsonVersion>(data);
        if(json == null) { return; }
        
        _versionData = json;

        // Pairs buttons with targetlist entries by index up to the shorter length; for example, 3
        // buttons and 5 entries update only the 3 buttons.
        for (int i = 0; i < Math.Min(_gameBtnList.Length, json.targetlist.Length); i++)
          _gameBtnList[i].OnUpdateButton(json.targetlist[i].gametype);

        // Application.version must parse as a float; for example, "1.2" against a server ver of
        // 1.3 opens updatepage and calls Constant.Quit.
        if (float.Parse(Application.version) < json.ver)
        {
          Application.OpenURL(_versionData.updatepage);
          Constant.Quit();
        }

        // The version and notice replies can arrive in either order. Each sets its own flag and
        // then calls AllAPIDoneCheck, which proceeds only when both flags are set.
        verCheck = true;
        AllAPIDoneCheck();
      }, OnFailConnect);
    }

    private bool verCheck, notiCheck;
    private string notiURL;

    private void UpdateNoticeList()
    {
      TestLog("Check 5, UpdateNoticeList");

      // Sends _launcherCode, so a MATGO launch asks with 1. The banner URL is kept for AllAPIDone.
      TR.Send(new NetworkWebApi(Constant.GetURL + "launcher/notice").AddField("launcher", _launcherCode).SendPostWebRequest(),
      (data) => 
      {
        var json = TR.TryParseJObject<JsonNotice>(data);
        if(json == null) { return; }

        notiCheck = true;
        notiURL = json.banner;

        AllAPIDoneCheck();
      }, OnFailConnect);
      
    }
   
    private void AllAPIDoneCheck()
    {
      TestLog("Check /// Noti :" + notiCheck + ", Ver : " +  verCheck);

      if(verCheck && notiCheck)
      {
        StartCoroutine(AllAPIDone());
      }

      IEnumerator AllAPIDone()
      {
        // Waits until the banner image has loaded into backImg, then starts the UI_Banner load
        // without waiting for it.
        yield return new ImageTool().LoadSprite(backImg, notiURL);
        banner.LoadBannerProcess(notiURL);

        yield return new WaitForSeconds(1f);
        
        spr.SetActive(false);
        canvas.SetActive(true);

        ImageTool.Fill(backImg);

        // The resize happens one frame after the canvas is shown, and backImg appears one frame
        // after the resize.
        yield return null;
        window?.SetWindowSize(1280, 720, false);
        yield return null;
        
        backImg.gameObject.SetActive(true);

        // Starts the automatic download for the game type taken from the arguments; the game
        // buttons reach the same method later through OnClickGame.
        LoginAndDownload(gameType);
      }
    }

    /// <summary>
    /// Expects exactly one argument after the program path, of the form
    /// "-accesscode&amp;12&amp;-membercode&amp;34&amp;-gametype&amp;4", where each value is the
    /// token after its key; that example gives accessCode 12, memberCode 34, gameType 4 (MATGO) and
    /// _launcherCode 1. A missing key makes First throw and a non-numeric value makes int.Parse
    /// throw; both land in the catch, which shows the error and quits.
    /// </summary>
    private bool ReadArguments()
    {
      string szError = "홈페이지에서 실행해야 합니다.";
      string[] args = Environment.GetCommandLineArgs();

      TestLog("Check 6, ReadArguments");
      TestLog(string.Join("\n", args));

      if (args.Length != 2)
      {
        window?.MessageBox(szError);

        Application.Quit(); 
        return false;
      }

      try
      {
        args = args[1].Split('&');
        string accesscode = args.SkipWhile(s => s != "-accesscode").Skip(1).First();
        string membercode = args.SkipWhile(s => s != "-membercode").Skip(1).First();
        string gametype   = args.SkipWhile(s => s != "-gametype").Skip(1).First();

        JsonLogin tmp = new JsonLogin();
        tmp.accessCode    = int.Parse(accesscode);
        tmp.memberCode    = int.Parse(membercode);
        this.gameType = int.Parse(gametype);

        gameTypeResource.Setting((GAMETYPE)this.gameType);

        if((GAMETYPE)this.gameType == GAMETYPE.MATGO)
        {
          _launcherCode = 1;
        }

        _loginData = tmp;

        loadingSlider.value = 0.01f;

        return true;
      }
      catch (Exception)
      {
        window.MessageBox(szError);

        Application.Quit();
        Debug.Log("exception in argument read!");

        return false;
      }
    }

    private void AddUIEvents()
    {
      // Dragging the panel calls the native window's mouse-down handler, so the window follows the
      // drag.
      dragPanel.OnDragFunc = () => { window?.Form1_MouseDown(); };
      foreach (var gameBtn in _gameBtnList) gameBtn.OnClickAction = OnClickGame;

      closeBtn.onClick   .AddListener(() => { Application.Quit(); });
      minimizeBtn.onClick.AddListener(() => { window.OnMinimizeButtonClick(); });
    }

    private void TryLoginProcess()
    {
    }

    /// <summary>
    /// Requires both the argument data and the version data; otherwise it shows a message instead
    /// of downloading.
    /// </summary>
    public void OnClickGame(int gameType)
    {
        if (_loginData == null || _versionData == null)
        {
            window.MessageBox("올바른 로그인 정보가 아닙니다.");
            return;
        }
        LoginAndDownload(gameType);
    }

    private void LoginAndDownload(int gameType)
    {

      // Posts the game type and receives the file list. targetGameType is set only on success, and
      // later selects both the config file and the executable.
      TR.Send(new NetworkWebApi(Constant.GetURL + "launcher/downloadpath").AddField("gametype", gameType).SendPostWebRequest(),
        (data) =>
        {
          _versionData.targetGameType = gameType;
          HashCompareProcess(data);
        },
      OnFailConnect);
    }

    private void HashCompareProcess(JToken data)
    {
        // A reply that does not parse as an array stops here silently, leaving the slider
        // unchanged.
        JsonDownloadSet[] fileArr = TR.TryParseJObject<JsonDownloadSet[]>(data);
        if (fileArr == null)
        {
            return;
        }

        loadingSlider.value = 0.01f;

        StartCoroutine(DownloadRoutine(fileArr));
    }

    /// <summary>
    /// The loop body runs once, ending in OnDownloadEnd or in a yield break after a failed
    /// download.
    /// </summary>
    private IEnumerator DownloadRoutine(JsonDownloadSet[] list)
    {
      TestLog("DownloadRoutine");

      if (_versionData == null)
      {
          window.MessageBox("올바른 링크가 아닙니다.");
          yield break;
      }
      while(true)
      {
        //load local datas
        var localFiles = LoadDownloadConfig(_versionData.targetGameType);
        // localFiles begins as every path in the saved config. CheckDiff removes the paths that
        // still exist with a matching hash, and whatever remains is deleted below. For example,
        // config {a,b,c} against server {a matching, b changed, d} leaves {b,c} to delete and
        // {b,d} to download.
        var downloadList = new List<JsonDownloadSet>();

        double totalSize     = 0;
        double currentSize   = 0;

        _downloadedConfig.Clear();

        foreach(JsonDownloadSet file in list)
        {
          // Entries that resolve outside the base directory are logged and left out of the config,
          // the hash check and the download.
          if(!IsInsideBaseDirectory(file.filepath))
          {
            Debug.LogError("Invalid file path : " + file.filepath);
            continue;
          }

          string config = file.filepath + "," + file.hash  + "," + file.size;
          _downloadedConfig.Add(config);

          if(CheckDiff(ref localFiles, file))
          {
            totalSize += file.size;
            downloadList.Add(file);
          }
        }

        //remove files
        foreach(var e in localFiles)
        {
          if(!IsInsideBaseDirectory(e.Key)) continue;
          // Paths are joined to Constant.GetDirectory by plain concatenation, so every stored path
          // is relative to it as written.
          if( File.Exists(Constant.GetDirectory + e.Key) ) File.Delete(Constant.GetDirectory + e.Key);
        }

        //Download file
        foreach(var file in downloadList)
        {
          string directoryPath = string.Empty;
          // The directory is everything before the last '/'; for example, "data/img/a.png" gives
          // "data/img", and a bare file name gives "", which checks the base directory itself.
          int lastSlash = file.filepath.LastIndexOf('/');
          if(lastSlash != -1) directoryPath = file.filepath.Substring(0, lastSlash);

            Debug.Log(file.filepath);
            Debug.Log(Constant.GetDirectory + directoryPath);
          if(!Directory.Exists(Constant.GetDirectory + directoryPath))
          {
            Directory.CreateDirectory(Constant.GetDirectory + directoryPath);
          }

          Uri url = new Uri(_versionData.downloaddomain + file.filepath);

          WebClient client = new WebClient();

          // Reset before each start, then polled once per frame until the completion event sets
          // it; each file gets its own WebClient and handler.
          _dataFileDownloadComplete = false;
          client.DownloadFileCompleted += OnDownloadAsyncComplete;
          client.DownloadFileAsync(url, Constant.GetDirectory + file.filepath);

          while(!_dataFileDownloadComplete) 
          {
            yield return null;
          }
          // Any failed or cancelled download aborts the whole pass with NETWORK_ERROR, so no
          // config is saved and no game is started.
          if(_dataFileDownloadFailed) { OnFailConnect(eErrorSymbol.NETWORK_ERROR); yield break; }

          currentSize += file.size;

          // Progress is the downloaded share of the bytes to fetch, held at 0.01 until it passes
          // 5%; for example, 30 of 200 gives 0.15 and 5 of 200 gives 0.01.
          if((float)(currentSize / totalSize) > 0.05f)
            loadingSlider.value   = (float)(currentSize / totalSize);
          else
            loadingSlider.value = 0.01f;

          Debug.Log("Downloaded : " + file.filepath);
        }


        OnDownloadEnd();
        yield break;
      }
    }

    /// <summary>
    /// Resolves the base directory and the joined path to absolute form, which collapses ".."
    /// segments. The result must then start with the base plus a trailing separator, ignoring case.
    /// For example, base C:\L\ with "..\x" resolves to C:\x and returns false. Null input, and any
    /// path that throws while resolving, also return false.
    /// </summary>
    private static bool IsInsideBaseDirectory(string relativePath)
    {
      if(relativePath == null) return false;
      try
      {
        string baseDir = Path.GetFullPath(string.IsNullOrEmpty(Constant.GetDirectory) ? "." : Constant.GetDirectory);
        if(!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString())) baseDir += Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(Constant.GetDirectory + relativePath);
        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
      }
      catch(Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Returns true when the local file is missing or its hash differs from the server's. Only a
    /// matching file is removed from configDictionary, which marks it as kept.
    /// </summary>
    private bool CheckDiff(ref Dictionary<string, string> configDictionary, JsonDownloadSet file)
    {
      if(!File.Exists(Constant.GetDirectory + file.filepath)) return true;
      if(file.hash != getMD5HashValue(Constant.GetDirectory + file.filepath)) return true;

      configDictionary.Remove(file.filepath);
      return false;
    }

    /// <summary>
    /// Reads the config for this game type, the base directory plus ConfigName_&lt;gameType&gt;,
    /// into a path-to-hash map. Reading stops at the first line that does not split into 2 or 3
    /// comma fields, and entries read before it are kept. If the file does not exist the map is
    /// empty, so nothing is deleted. StreamReader's byte-order-mark detection reads back the UTF-16
    /// written by SaveDownloadConfig.
    /// </summary>
    private Dictionary<string, string> LoadDownloadConfig(int gameType)
    {
      Dictionary<string, string> localFile = new Dictionary<string, string>();

      string configPath = $"{Constant.GetDirectory}{Constant.ConfigName}_{gameType}";
      if(!File.Exists(configPath)) return localFile;

      FileStream   fileStream   = new FileStream      (configPath, FileMode.Open);
      StreamReader streamReader = new StreamReader    (fileStream);

      while(!streamReader.EndOfStream)
      {
        var buffer = streamReader.ReadLine().Split(',');
        if(buffer.Length < 2 || buffer.Length > 3) { break; }

        localFile.Add(buffer[0], buffer[1]);
      }

      streamReader.Close();
      fileStream.Close();

      return localFile;
    }

    /// <summary>
    /// Overwrites the config for this game type with _downloadedConfig in UTF-16; it is reached
    /// only after every download in the pass has succeeded.
    /// </summary>
    private void SaveDownloadConfig(int gameType)
    {
      StreamWriter writer = new StreamWriter( new FileStream(Constant.GetDirectory + Constant.ConfigName + "_" + gameType, FileMode.Create, FileAccess.Write)
                                              , Encoding.Unicode);
      foreach(string value in _downloadedConfig)
      {
        writer.WriteLine(value);
      }
      writer.Close();
    }

    /// <summary>
    /// Records failure or cancellation before setting the completion flag that DownloadRoutine
    /// polls.
    /// </summary>
    private void OnDownloadAsyncComplete(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
      _dataFileDownloadFailed   = e.Error != null || e.Cancelled;
      _dataFileDownloadComplete = true;
    }

    /// <summary>
    /// Returns the file's MD5 as Base64 with '/' replaced by '_', the form the server hashes are
    /// compared in; the 16-byte digest gives 24 characters ending in "==".
    /// </summary>
    public string getMD5HashValue(string filename)
    {
      using(MD5 md5 = MD5.Create())
      {
        FileStream stream = File.OpenRead(filename);
        string hash = Convert.ToBase64String(md5.ComputeHash(stream)).Replace('/', '_');
        stream.Close();

        return hash;
      }
    }

    private void OnDownloadEnd()
    {
        SaveDownloadConfig(_versionData.targetGameType);

        StartCoroutine(LauncherEndRoutine());
    }

    /// <summary>
    /// After one second, calls Constant.Quit and then looks up the executable for targetGameType in
    /// targetlist. The launch is skipped if the executable lies outside the base directory, if a
    /// process with its file name is already running, or if the file is missing. The game receives
    /// accessCode and memberCode as two space-separated arguments.
    /// </summary>
    private IEnumerator LauncherEndRoutine()
    {
      TestLog("LauncherEndRoutine");
      yield return new WaitForSeconds(1f);
      Constant.Quit();

      if (_loginData == null || _versionData == null)
        yield break;

      var findData = Array.Find(_versionData.targetlist, x => x.gametype == _versionData.targetGameType);

      if (findData == null)
      {
          Debug.LogError("Invalid game type : " + _versionData.targetGameType);
          yield break;
      }

      if (!IsInsideBaseDirectory(findData.target))
      {
          Debug.LogError("Invalid target path : " + findData.target);
          yield break;
      }

      string targetPath = Constant.GetDirectory + findData.target;
      // Collapses doubled separators to '/' so the name split works; for example,
      // "C:/L/game/Play.exe" gives the process name "Play".
      targetPath = targetPath.Replace("\\\\", "/").Replace("//", "/");

      string processName = targetPath.Split('/').Last().Replace(".exe", "");

      TestLog(targetPath);

      if (Process.GetProcessesByName(processName).Length >= 1)
      {
          if (window != null)
          {
              window.MessageBox("게임이 이미 실행중입니다.");
          }
          yield break;
      }
      if (File.Exists(targetPath))
      {
        Process.Start(new ProcessStartInfo() { 
          FileName = targetPath, 
          Arguments = $"{_loginData.accessCode} {_loginData.memberCode}", 
          UseShellExecute = true });
      }
    }

    /// <summary>
    /// Shared failure callback for the requests and downloads; it shows the error symbol's name and
    /// takes no further step.
    /// </summary>
    private void OnFailConnect(eErrorSymbol errorSymbol)
    {
        if (window != null)
        {
            window.MessageBox(errorSymbol.ToString());
        }
    }

    /// <summary>
    /// Opens the URL only after version data has arrived.
    /// </summary>
    private void OpenLink(string url)
    {
        if (_versionData == null)
        {
            window.MessageBox("올바른 링크가 아닙니다.");
            return;
        }

        Application.OpenURL(url);
    }
}
