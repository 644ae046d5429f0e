// Stand-in for the Unity engine (UnityEngine), headless: game objects, components, the player loop,
// coroutines, input and the web requests that the launcher's scripts call. Only the members that they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
  public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
  public class SpaceAttribute : Attribute { }
  public class SerializeField : Attribute { }
  public class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) { this.type = type; } }

  // The host's side: a scene load (Awake held back until all is wired), and frames until Application.Quit().
  public static class PlayerLoop
  {
    internal static bool loading, quit;
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    private static readonly List<Func<bool>> tickers = new List<Func<bool>>();

    public static void Load(Action build)
    {
      loading = true;
      build();
      loading = false;
      foreach (var b in behaviours.ToArray()) if (b.gameObject.activeSelf) b.Wake();
    }

    public static void Run() { while (!quit) { Frame(); Thread.Sleep(10); } }

    public static void Frame()
    {
      foreach (var b in behaviours.ToArray()) if (b.gameObject.activeSelf && b.awoken && !b.started) { b.started = true; b.Call("Start"); }
      foreach (var b in behaviours.ToArray()) if (b.gameObject.activeSelf && b.started) b.Call("Update");
      foreach (var t in tickers.ToArray())
      {
        bool running;
        try { running = t(); } catch (Exception e) { Debug.LogError(e); running = false; }
        if (!running) tickers.Remove(t);
      }
      Input.down.Clear();
    }

    internal static void Add(Func<bool> ticker) => tickers.Add(ticker);

    internal static Func<bool> Routine(IEnumerator routine)
    {
      var stack = new Stack<IEnumerator>(new[] { routine });
      object wait = null;
      return () =>
      {
        while (stack.Count > 0)
        {
          // Waits by wall-clock time, unlike Unity, whose WaitForSeconds counts scaled game time.
          if (wait is WaitForSeconds w && DateTime.Now < w.until) return true;
          if (wait is AsyncOperation o && !o.isDone) return true;
          wait = null;
          if (!stack.Peek().MoveNext()) { stack.Pop(); continue; }
          if (stack.Peek().Current is IEnumerator nested) stack.Push(nested);
          else if ((wait = stack.Peek().Current) == null) return true;
        }
        return false;
      };
    }
  }

  public class GameObject
  {
    public Transform transform = new Transform();
    public bool activeSelf { get; private set; } = true;
    private readonly List<Component> components = new List<Component>();

    /// <summary>
    /// The name is dropped here, unlike Unity, where it becomes the object's name.
    /// </summary>
    public GameObject(string name) { }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    private Component AddComponent(Type type)
    {
      foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
        if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
      var c = (Component)Activator.CreateInstance(type);
      c.gameObject = this;
      components.Add(c);
      if (c is MonoBehaviour b)
      {
        PlayerLoop.behaviours.Add(b);
        if (activeSelf && !PlayerLoop.loading) b.Wake();
      }
      return c;
    }

    public void SetActive(bool value)
    {
      if (activeSelf == value) return;
      activeSelf = value;
      if (PlayerLoop.loading) return;
      foreach (var b in components.OfType<MonoBehaviour>().ToArray())
        if (value) b.Wake(); else if (b.awoken) b.Call("OnDisable");
    }
  }

  public class Component
  {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
  }

  public class MonoBehaviour : Component
  {
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine)
    {
      var step = PlayerLoop.Routine(routine);
      if (step()) PlayerLoop.Add(step);
    }

    internal void Wake()
    {
      if (!awoken) { awoken = true; Call("Awake"); }
      Call("OnEnable");
    }

    internal void Call(string message)
    {
      try { GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null); }
      catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
    }
  }

  /// <summary>
  /// A plain class here, not a Component as in Unity, and position is a field.
  /// </summary>
  public class Transform { public Vector3 localScale = Vector3.one, position; }

  /// <summary>
  /// Not a Transform, and rect is a settable field here, where Unity's RectTransform.rect is
  /// read-only and computed from the layout.
  /// </summary>
  public class RectTransform { public Rect rect; }
  public class SpriteRenderer : Component { public Sprite sprite; }
  public class Sprite { public Texture2D texture; }

  public class Texture2D
  {
    public int width, height;
    public Texture2D(int width, int height) { this.width = width; this.height = height; }

    /// <summary>
    /// Keeps only the image's width and height, read through System.Drawing, and no pixels, unlike
    /// Unity, which loads the pixels too.
    /// </summary>
    public bool LoadImage(byte[] data)
    {
      try
      {
        using (var bitmap = new Bitmap(new MemoryStream(data))) { width = bitmap.Width; height = bitmap.Height; }
        return true;
      }
      catch (Exception) { return false; }
    }
  }

  public struct Rect
  {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
  }

  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 one => new Vector3(1, 1, 1);
    public float magnitude => (float)Math.Sqrt(Dot(this, this));
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
  }

  public struct Vector3Int
  {
    public int x, y, z;
    public static Vector3Int up => new Vector3Int { y = 1 };
    public static Vector3Int down => new Vector3Int { y = -1 };
    public static implicit operator Vector3(Vector3Int v) => new Vector3(v.x, v.y, v.z);
  }

  public class WaitForSeconds
  {
    internal readonly DateTime until;
    public WaitForSeconds(float seconds) { until = DateTime.Now.AddSeconds(seconds); }
  }

  public class AsyncOperation
  {
    public volatile bool isDone;
    /// <summary>
    /// A handler added after the operation has completed is never called here, where Unity calls it
    /// at once.
    /// </summary>
    public event Action<AsyncOperation> completed;

    public AsyncOperation()
    {
      PlayerLoop.Add(() => { if (!isDone) return true; completed?.Invoke(this); return false; });
    }
  }

  public enum KeyCode { Tab, Return, KeypadEnter, LeftShift }

  public static class Input
  {
    private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

    // The keyboard's stand-in: a press holds the key, and GetKeyDown sees it for one frame.
    public static void SetKey(KeyCode key, bool pressed)
    {
      if (!pressed) held.Remove(key);
      else if (held.Add(key)) down.Add(key);
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
  }

  public static class Application
  {
    /// <summary>
    /// A fixed version here, where Unity gives the version set for the build.
    /// </summary>
    public static string version => "1.0";
    public static void Quit() => PlayerLoop.quit = true;
    /// <summary>
    /// Only prints the URL, where Unity opens it.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
  }

  public struct Resolution { public int width, height; }

  /// <summary>
  /// Always 1920x1080 here, where Unity gives the display's real resolution.
  /// </summary>
  public static class Screen { public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 }; }

  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
  }
}

namespace UnityEngine.Networking
{
  public class WWWForm
  {
    internal readonly NameValueCollection fields = new NameValueCollection();
    public void AddField(string name, int value) => fields.Add(name, value.ToString());
  }

  public class DownloadHandler
  {
    public byte[] data;
    public string text => Encoding.UTF8.GetString(data);
  }

  public class UnityWebRequestAsyncOperation : AsyncOperation { public UnityWebRequest webRequest; }

  public class UnityWebRequest
  {
    private string url;
    private NameValueCollection form;
    public DownloadHandler downloadHandler = new DownloadHandler();
    public string error;

    public static UnityWebRequest Get(string url) => new UnityWebRequest { url = url };
    public static UnityWebRequest Post(string url, WWWForm form) => new UnityWebRequest { url = url, form = form.fields };

    public UnityWebRequestAsyncOperation SendWebRequest()
    {
      var operation = new UnityWebRequestAsyncOperation { webRequest = this };
      Task.Run(() =>
      {
        try
        {
          using (var client = new WebClient())
            downloadHandler.data = form == null ? client.DownloadData(url) : client.UploadValues(url, form);
        }
        catch (Exception e) { error = e.Message; }
        operation.isDone = true;
      });
      return operation;
    }
  }
}

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public class UnityEvent
  {
    private UnityAction calls;
    public void AddListener(UnityAction call) => calls += call;
    public void Invoke() => calls?.Invoke();
  }
}

namespace UnityEngine.EventSystems
{
  public interface IDragHandler { void OnDrag(PointerEventData eventData); }
  public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
  public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
  public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
  public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

  public class PointerEventData { public PointerEventData(EventSystem eventSystem) { } }

  public class EventSystem : MonoBehaviour
  {
    public static EventSystem current;
    public GameObject currentSelectedGameObject { get; private set; }
    private void OnEnable() => current = this;
    /// <summary>
    /// Only stores the selection, with no select or deselect events as Unity sends.
    /// </summary>
    public void SetSelectedGameObject(GameObject selected, PointerEventData pointer) => currentSelectedGameObject = selected;
  }
}

namespace UnityEngine.UI
{
  using UnityEngine.Events;
  using UnityEngine.EventSystems;

  public class Selectable : MonoBehaviour
  {
    public bool interactable = true;

    public Selectable FindSelectable(Vector3 direction)
    {
      // Takes the nearest active selectable on the direction's side, interactable or not, where
      // Unity weighs the angle too and skips non-interactable ones.
      return PlayerLoop.behaviours.OfType<Selectable>()
        .Where(s => s != this && s.gameObject.activeSelf && Vector3.Dot(s.transform.position - transform.position, direction) > 0)
        .OrderBy(s => (s.transform.position - transform.position).magnitude).FirstOrDefault();
    }
  }

  public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }

  public class InputField : Selectable
  {
    public void OnPointerClick(PointerEventData eventData) => EventSystem.current.SetSelectedGameObject(gameObject, eventData);
  }

  public class Slider : MonoBehaviour { public float value; }
  public class Text : MonoBehaviour { public string text = ""; }
  public class Image : MonoBehaviour { public Sprite sprite; }

  /// <summary>
  /// rectTransform is its own object here, not the game object's transform as in Unity.
  /// </summary>
  public class RawImage : MonoBehaviour
  {
    public Texture2D texture;
    public Rect uvRect = new Rect(0, 0, 1, 1);
    public RectTransform rectTransform = new RectTransform();
  }
}
