/*
 * Adds keyboard navigation between input fields. Tab moves to the selectable below the current one
 * and Shift+Tab to the one above, falling back to the opposite direction when that neighbor is not
 * an InputField. Enter or keypad Enter calls OnEnterAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UI_PanelInput : MonoBehaviour
{
    public UnityAction OnEnterAction { private get; set;}

    private void Update()
    {
      // Shift+Tab is tested first, because Tab alone would also match it.
      if(Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Tab))
      {
        if(!MoveSelectable(Vector3Int.up))
          MoveSelectable(Vector3Int.down);
      }
      else if(Input.GetKeyDown(KeyCode.Tab))
      {
        if(!MoveSelectable(Vector3Int.down))
          MoveSelectable(Vector3Int.up);
      }

      if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
      {
        OnEnterAction?.Invoke();
      }
    }

    private void FindSelect(Selectable next)
    {
      if(next is InputField)
      {
        PointerEventData pointerData = new PointerEventData(EventSystem.current);
        ((InputField)next).OnPointerClick(pointerData);
        EventSystem.current.SetSelectedGameObject(next.gameObject, pointerData);
      }
    }

    private bool MoveSelectable(Vector3Int dirPos)
    {
      //가져오기
      var currentSelect = EventSystem.current.currentSelectedGameObject?.GetComponent<Selectable>();
      // Nothing moves when the selected object is missing or has no Selectable.
      if(currentSelect == null) return false;
      Selectable next   = currentSelect.FindSelectable(dirPos);
      
      // The simulated pointer click activates the field for typing, and selecting it moves focus.
      // A neighbor that is not an InputField returns false, so Update tries the opposite
      // direction.
      if(next is InputField)
      {
        PointerEventData pointerData = new PointerEventData(EventSystem.current);
        ((InputField)next).OnPointerClick(pointerData);
        EventSystem.current.SetSelectedGameObject(next.gameObject, pointerData);
        return true;
      }

      return false;
    }
}
