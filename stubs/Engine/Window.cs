// Stand-in for the launcher's Win32 calls on the player window (BELROREL.WINAPI), which this machine lacks:
// each prints what Windows would show.
using System;

namespace BELROREL.WINAPI
{
  public class Window
  {
    private int screenWidth, screenHeight;

    public void Initialize(int screenWidth, int screenHeight)
    {
      this.screenWidth = screenWidth;
      this.screenHeight = screenHeight;
      Console.WriteLine($"[Window] screen {screenWidth}x{screenHeight}");
    }

    public void SetWindowSize(int width, int height, bool show)
    {
      Console.WriteLine($"[Window] {width}x{height} at ({(screenWidth - width) / 2}, {(screenHeight - height) / 2})");
    }

    public void MessageBox(string text) { Console.WriteLine("[MessageBox] " + text); }
    public void Form1_MouseDown() { Console.WriteLine("[Window] dragged"); }
    public void OnMinimizeButtonClick() { Console.WriteLine("[Window] minimized"); }
  }
}
