/*
 * Unit tests of single launcher scripts, run in this process on the stub engine. Each builds its
 * game objects directly, calls pointer handlers, button actions or Input.SetKey, and steps the
 * player loop with PlayerLoop.Frame or Demo.Frames before checking scale, selection or images. Set
 * writes any instance field by reflection, public or not, and LauncherTests uses it too.
 */
using System;
using System.Reflection;
using BELROREL;
using BELROREL.Network;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

public class ScriptTests
{
  internal static void Set(object target, string field, object value)
  {
    target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
  }

  [Fact]
  public void ButtonEffectScalesOnHoverPressReleaseAndExitOnlyWhileInteractable()
  {
    // Created outside a scene load, so its Awake and OnEnable run at once.
    var effect = new GameObject("Button").AddComponent<Graphic_ButtonEffect>();
    // Calls the handler with null event data, runs 0.2 s of frames for the scale tween, and
    // compares x to three decimals.
    void Expect(Action<PointerEventData> pointer, float scale)
    {
      pointer(null);
      Demo.Frames(0.2);
      Assert.Equal(scale, effect.transform.localScale.x, 3);
    }
    Expect(effect.OnPointerEnter, 1.1f);
    Expect(effect.OnPointerDown, 0.9f);
    Expect(effect.OnPointerUp, 1f);
    Expect(effect.OnPointerEnter, 1.1f);
    Expect(effect.OnPointerExit, 1f);
    effect.GetComponent<Button>().interactable = false;
    Expect(effect.OnPointerEnter, 1f);
  }

  [Fact]
  public void PanelInputTabsBetweenInputFieldsAndEnterCallsTheAction()
  {
    var events = new GameObject("EventSystem").AddComponent<EventSystem>();
    var panel  = new GameObject("Panel").AddComponent<UI_PanelInput>();
    var fields = new InputField[3];
    for (int i = 0; i < fields.Length; i++)
    {
      fields[i] = new GameObject("Field" + i).AddComponent<InputField>();
      // The fields stack downward at y 0, -10 and -20, so up and down pick neighbours by distance
      // in the stub's FindSelectable.
      fields[i].transform.position = new Vector3(1000, -10 * i, 0);
    }
    int entered = 0;
    panel.OnEnterAction = () => entered++;
    events.SetSelectedGameObject(fields[0].gameObject, null);

    // The key is held for one frame only: GetKeyDown sees it during that frame and Frame clears it
    // at the end.
    void Press(KeyCode key, int selected)
    {
      Input.SetKey(key, true);
      PlayerLoop.Frame();
      Input.SetKey(key, false);
      Assert.Same(fields[selected].gameObject, events.currentSelectedGameObject);
    }
    Press(KeyCode.Tab, 1);
    Press(KeyCode.Tab, 2);
    Press(KeyCode.Tab, 1);
    Input.SetKey(KeyCode.LeftShift, true);
    // With Shift held, Tab from field 1 goes to field 0, and the next one from field 0 is expected
    // on field 1.
    Press(KeyCode.Tab, 0);
    Press(KeyCode.Tab, 1);
    Input.SetKey(KeyCode.LeftShift, false);
    // Enter keys leave the selection as it is and each calls OnEnterAction once, so entered ends
    // at 2.
    Press(KeyCode.Return, 1);
    Press(KeyCode.KeypadEnter, 1);
    Assert.Equal(2, entered);
  }

  [Fact]
  public void ButtonEffectWithoutScaleYKeepsYOnHover()
  {
    var button = new GameObject("Button");
    // Inactive while the component is added, so Awake waits for SetActive(true) and sees _ScaleY
    // already false.
    button.SetActive(false);
    var effect = button.AddComponent<Graphic_ButtonEffect>();
    Set(effect, "_ScaleY", false);
    button.SetActive(true);

    effect.OnPointerEnter(null);
    Demo.Frames(0.2);
    Assert.Equal(1.1f, effect.transform.localScale.x, 3);
    Assert.Equal(1f, effect.transform.localScale.y, 3);
  }

  [Fact]
  public void WindowControlsOfTheLauncherDragAndMinimize()
  {
    var launcher = Program.LoadScene();
    string printed = Demo.Printed(() =>
    {
      PlayerLoop.Frame();
      launcher.dragPanel.OnDrag(null);
      launcher.minimizeBtn.onClick.Invoke();
    });
    Assert.Contains("[Window] dragged", printed);
    Assert.Contains("[Window] minimized", printed);
  }

  [Fact]
  public void GameButtonHandsItsGameTypeToTheClickAction()
  {
    var gameBtn = new GameObject("GameBtn").AddComponent<Graphic_GameBtn>();
    var button  = gameBtn.gameObject.AddComponent<Button>();
    button.interactable = false;
    Set(gameBtn, "_startBtn", button);
    int clicked = 0;
    gameBtn.OnClickAction = gameType => clicked = gameType;

    gameBtn.OnUpdateButton(4);
    gameBtn.OnClickBtn();

    Assert.True(button.interactable);
    Assert.Equal(4, clicked);
  }

  [Fact]
  public void GameTypeResourceSkinsMatgoAndOtherTypes()
  {
    // The scene gives each Sprite field its own blank sprite, so Assert.Same tells the matgo set
    // from the default one.
    var resource = Program.LoadScene().gameTypeResource;

    resource.Setting(MasterLauncher.GAMETYPE.MATGO);
    Assert.Same(resource.matgo_logo, resource.obj_logo.GetComponent<SpriteRenderer>().sprite);
    Assert.Same(resource.matgo_btn_fold, resource.obj_btn_fold.GetComponent<Image>().sprite);

    resource.Setting(MasterLauncher.GAMETYPE.BLACKJACK);
    Assert.Same(resource.logo, resource.obj_logo.GetComponent<SpriteRenderer>().sprite);
    Assert.Same(resource.bar_guage, resource.obj_bar_guage.GetComponent<Image>().sprite);
  }

  [Fact]
  public void BannerShowsTheServedImageOrTheEmptySprite()
  {
    using (var server = new DemoServer())
    {
      var banner = new GameObject("Banner").AddComponent<UI_Banner>();
      var image  = new GameObject("BannerImage").AddComponent<RawImage>();
      var empty  = new Sprite { texture = new Texture2D(1, 1) };
      Set(banner, "_bannerImage", image);
      Set(banner, "_emptySprite", empty);

      banner.LoadBannerProcess(server.Url + "files/banner.png");
      Demo.Frames(10, () => image.texture != null);
      // The stub's LoadImage keeps only the size, so the served banner is checked by its 16x9
      // dimensions.
      Assert.Equal(16, image.texture.width);
      Assert.Equal(9, image.texture.height);

      // The server answers a missing file with 404, which sets the request's error and leaves the
      // empty sprite's texture.
      banner.LoadBannerProcess(server.Url + "files/missing.png");
      Demo.Frames(10, () => image.texture == empty.texture);
      Assert.Same(empty.texture, image.texture);
    }
  }

  [Fact]
  public void FillCropsTheTextureToCoverTheRect()
  {
    var image = new GameObject("Image").AddComponent<RawImage>();
    image.texture = new Texture2D(100, 100);
    image.rectTransform.rect = new Rect(0, 0, 200, 100);
    ImageTool.Fill(image);
    // A 200x100 rect over a 100x100 texture gives ratio 2, so v starts at (1 - 1/2) / 2 = 0.25
    // with height 0.5.
    Assert.Equal(new Rect(0, 0.25f, 1, 0.5f), image.uvRect);

    image.rectTransform.rect = new Rect(0, 0, 50, 100);
    ImageTool.Fill(image);
    Assert.Equal(new Rect(0.25f, 0, 0.5f, 1), image.uvRect);
  }
}
