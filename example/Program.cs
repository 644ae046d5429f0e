// The start: does the host's part and no more. It creates the objects that the launcher's scene would hold,
// wires their serialized fields as a scene load does, and runs the player loop until Application.Quit().
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
  static void Main()
  {
    // LoadScene has to come first: it registers and wakes the behaviours, and Run then steps
    // frames every 10 ms until Application.Quit sets the quit flag.
    LoadScene();
    PlayerLoop.Run();
  }

  public static MasterLauncher LoadScene()
  {
    MasterLauncher launcher = null;
    // All wiring happens inside Load, where AddComponent holds back Awake and OnEnable; they run
    // once build returns, so each script sees its fields already set.
    PlayerLoop.Load(() =>
    {
      Add<EventSystem>("EventSystem");

      var resource = Add<GameTypeResource>("GameTypeResource");
      // Every public Sprite field of GameTypeResource gets its own blank sprite, so tests can tell
      // them apart with Assert.Same.
      foreach (var field in typeof(GameTypeResource).GetFields().Where(f => f.FieldType == typeof(Sprite))) field.SetValue(resource, Blank());
      resource.obj_logo      = Add<SpriteRenderer>("Logo").gameObject;
      resource.obj_bar_guage = Add<Image>("BarGauge").gameObject;
      resource.obj_bg_guage  = Add<Image>("BgGauge").gameObject;
      resource.obj_btn_exit  = Add<Image>("ExitBtn").gameObject;
      resource.obj_btn_fold  = Add<Image>("FoldBtn").gameObject;

      launcher = Add<MasterLauncher>("MasterLauncher");
      launcher.gameTypeResource = resource;
      launcher.loadingSlider    = Add<Slider>("LoadingSlider");
      launcher.closeBtn         = Add<Graphic_ButtonEffect>("CloseBtn").GetComponent<Button>();
      launcher.minimizeBtn      = Add<Graphic_ButtonEffect>("MinimizeBtn").GetComponent<Button>();
      launcher.dragPanel        = Add<UI_DragPanel>("DragPanel");
      launcher.banner           = Add<UI_Banner>("Banner");
      Set(launcher.banner, "_bannerImage", Add<RawImage>("BannerImage"));
      Set(launcher.banner, "_emptySprite", Blank());
      // Two game buttons, each starting non-interactable, with its click wired to OnClickBtn and
      // stored in the private _startBtn field.
      launcher._gameBtnList = Enumerable.Range(0, 2).Select(i =>
      {
        var gameBtn = Add<Graphic_GameBtn>("GameBtn" + i);
        var button  = gameBtn.gameObject.AddComponent<Graphic_ButtonEffect>().GetComponent<Button>();
        button.interactable = false;
        button.onClick.AddListener(gameBtn.OnClickBtn);
        Set(gameBtn, "_startBtn", button);
        return gameBtn;
      }).ToArray();
      launcher.canvas   = new GameObject("Canvas");
      launcher.spr      = new GameObject("Splash");
      launcher.backImg  = Add<RawImage>("BackImg");
      // A 1280x720 rect, since ImageTool.Fill divides by the rect's height and a zero-size default
      // would give it a NaN ratio.
      launcher.backImg.rectTransform.rect = new Rect(0, 0, 1280, 720);
      launcher.testText = Add<Text>("TestText");
      launcher.testLog  = Add<Text>("TestLog");
    });
    return launcher;
  }

  static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

  static Sprite Blank() { return new Sprite { texture = new Texture2D(1, 1) }; }

  static void Set(object target, string field, object value)
  {
    // Finds only non-public instance fields: for a public or misspelled name GetField gives null
    // and SetValue throws.
    target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
  }
}
