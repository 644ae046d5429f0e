/*
 * Gives a Button a short scale tween on hover and press, using DOTween's DOScale on the object's
 * own transform. Awake derives the hover and press scales from the inspector flags. Each pointer
 * handler tweens toward one of those scales or back to Vector3.one, and does nothing while the
 * button is not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using DG.Tweening;

[RequireComponent(typeof(Button))]
public class Graphic_ButtonEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    [Header("Config")]
    [SerializeField] private bool _ScaleX = true;
    [SerializeField] private bool _ScaleY = true;
    [SerializeField] private bool ishalf = false;

    private Vector3 _EnterScale = new Vector3(1.10f, 1.10f, 0f);
    private Vector3 _DownScale  = new Vector3(0.90f, 0.90f, 0f);
    private float _Duration     = 0.1f;

    private Button    m_Button;
    private Transform m_Transform;

    private void Awake()
    {
      m_Transform     = transform;
      m_Button        =  GetComponent<Button>();
      // Each enabled axis grows here, and shrinks on the next line, by 0.1, or by 0.05 when ishalf
      // is set, and a disabled axis stays at 1. For example, _ScaleX true, _ScaleY false and
      // ishalf true give an enter scale of (1.05, 1, 0) and a down scale of (0.95, 1, 0).
      _EnterScale     = new Vector3(_ScaleX ? 1 + (ishalf ? 0.05f : 0.1f) : 1, _ScaleY ? 1 + (ishalf ? 0.05f : 0.1f) : 1, 0);
      _DownScale      = new Vector3(_ScaleX ? 1 - (ishalf ? 0.05f : 0.1f) : 1, _ScaleY ? 1 - (ishalf ? 0.05f : 0.1f) : 1, 0);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
      if(!m_Button.interactable) return;

      m_Transform.DOScale(_EnterScale, _Duration);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      if(!m_Button.interactable) return;

      m_Transform.DOScale(Vector3.one, _Duration);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
      if(!m_Button.interactable) return;

      m_Transform.DOScale(_DownScale, _Duration);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
      if(!m_Button.interactable) return;

      m_Transform.DOScale(Vector3.one, _Duration);
    }
}
