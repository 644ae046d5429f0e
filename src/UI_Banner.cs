/*
 * Starts a coroutine that loads an image from the given URL into the banner, giving ImageTool
 * _emptySprite as well.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Banner : MonoBehaviour
{
    [SerializeField] private RawImage _bannerImage;
    [SerializeField] private Sprite   _emptySprite;

    public void LoadBannerProcess(string domain)
    {
        StartCoroutine(new ImageTool().LoadSprite(_bannerImage, domain, _emptySprite));
    }
}
