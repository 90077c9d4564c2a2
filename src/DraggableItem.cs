/*
 * Lets a UI element be dragged with the mouse. On drag start it moves to the root and becomes the
 * last sibling so it draws on top, then follows the pointer, and on drag end it returns to the
 * parent saved at the start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    
    private Transform _parentAfterDrag;
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        _parentAfterDrag = transform.parent;
        transform.SetParent(transform.root);
        transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.SetParent(_parentAfterDrag);
    }
}
