/*
 * Lets a UI element be dragged with the pointer, fading it and letting raycasts pass through it
 * while it moves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private CanvasGroup canvasGroup;
    private RectTransform rectTransform;

    void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        rectTransform = GetComponent<RectTransform>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        canvasGroup.alpha = 0.6f;  
        // Turning off raycast blocking lets objects beneath the dragged item receive pointer
        // events during the drag.
        canvasGroup.blocksRaycasts = false;  
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Dividing by the canvas scale factor keeps the item under the pointer: at scale 2, a
        // 10-pixel move shifts it 5 units.
        rectTransform.anchoredPosition += eventData.delta / canvasGroup.GetComponentInParent<Canvas>().scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        canvasGroup.alpha = 1f;  
        canvasGroup.blocksRaycasts = true; 
    }
}
