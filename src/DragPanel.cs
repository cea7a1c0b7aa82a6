/*
 * Lets a UI panel be dragged with the pointer. Pressing brings the panel or its parent to the
 * front, dragging moves it with the mouse, and releasing clamps it inside the screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[DisallowMultipleComponent]
public class DragPanel : MonoBehaviour, IPointerDownHandler
    , IBeginDragHandler
    , IDragHandler
    , IEndDragHandler
{
    public bool isParent = false;
    private float offsetX = 0.0f;
    private float offsetY = 0.0f;

    /// <summary>
    /// Clamps on the assumption that local coordinates are centered on zero and measured in screen
    /// pixels. Example: with screen width 1080 and panel width 400, x of 500 gives 500 + 200 &gt;
    /// 540, so x becomes 340.
    /// </summary>
    public void SetPosition(Vector3 newPos)
    {
        RectTransform rect = GetComponent<RectTransform>();
        if (rect == null)
        {
            return;
        }

        var height = Camera.main.pixelHeight;
        var width = Camera.main.pixelWidth;
        var panelHeight = rect.rect.height;
        var panelWidth = rect.rect.width;

        if (newPos.x + panelWidth / 2 > width / 2)
        {
            newPos.x = width / 2 - panelWidth / 2;
        }
        else if (newPos.x - panelWidth / 2 < -width / 2)
        {
            newPos.x = -width / 2 + panelWidth / 2;
        }

        if (newPos.y + panelHeight / 2 > height / 2)
        {
            newPos.y = height / 2 - panelHeight / 2;
        }
        else if (newPos.y - panelHeight / 2 < -height / 2)
        {
            newPos.y = -height / 2 + panelHeight / 2;
        }

        transform.localPosition = newPos;
    }

    /// <summary>
    /// The last sibling draws on top in UI. When isParent is false, the parent is raised instead of
    /// the panel.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isParent)
        {
            transform.SetAsLastSibling();
        }
        else
        {
            var parent = transform.parent;
            if (parent != null)
            {
                parent.SetAsLastSibling();
            }
        }        
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Stores the offset from the mouse so the panel does not jump to the pointer on the first
        // drag frame.
        offsetX = transform.localPosition.x - Input.mousePosition.x;
        offsetY = transform.localPosition.y - Input.mousePosition.y;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.localPosition = new Vector3(offsetX + Input.mousePosition.x, offsetY + Input.mousePosition.y);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The panel can leave the screen while being dragged; it is clamped only on release.
        SetPosition(transform.localPosition);
    }
}
