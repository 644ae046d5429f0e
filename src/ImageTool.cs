using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ImageTool
{
    /// <summary>Shows the image at the URL in the RawImage, or the empty sprite's texture where that fails.</summary>
    public IEnumerator LoadSprite(RawImage image, string url, Sprite empty = null)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();

        Texture2D texture = new Texture2D(2, 2);
        image.texture = request.error == null && texture.LoadImage(request.downloadHandler.data) ? texture : empty?.texture;
    }

    /// <summary>Crops the texture through uvRect so that it covers the RawImage's rect without distortion.</summary>
    public static void Fill(RawImage image)
    {
        if (image.texture == null) return;

        Rect  rect  = image.rectTransform.rect;
        float ratio = rect.width / rect.height * image.texture.height / image.texture.width;

        image.uvRect = ratio > 1 ? new Rect(0, (1 - 1 / ratio) / 2, 1, 1 / ratio)
                                 : new Rect((1 - ratio) / 2, 0, ratio, 1);
    }
}
