using UnityEngine;
using UnityEngine.UI;

public class UI_Banner : MonoBehaviour
{
    [SerializeField] private RawImage _bannerImage;
    [SerializeField] private Sprite   _emptySprite;

    public void LoadBannerProcess(string domain)
    {
        ImageTool it = new ImageTool();

        StartCoroutine(it.LoadSprite(_bannerImage, domain, _emptySprite));
    }
}
