/*
 * Forwards each drag event on this UI element to the OnDragFunc callback, if one is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_DragPanel : MonoBehaviour, IDragHandler
{
    public Action OnDragFunc { private get; set;}

    public void OnDrag(PointerEventData eventData)
    {
        OnDragFunc?.Invoke();
    }
}
