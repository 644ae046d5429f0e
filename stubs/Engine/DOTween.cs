// Stand-in for DOTween (DG.Tweening): DOScale moves the scale to its end over the duration, on the player loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
  public static class ShortcutExtensions
  {
    public static void DOScale(this Transform target, Vector3 endValue, float duration)
    {
      Vector3 start = target.localScale;
      DateTime begin = DateTime.Now;
      PlayerLoop.Add(() =>
      {
        float t = Math.Min(1f, (float)(DateTime.Now - begin).TotalSeconds / duration);
        target.localScale = Vector3.Lerp(start, endValue, t);
        return t < 1f;
      });
    }
  }
}
