/*
 * Drags a UI file by the pointer and keeps it inside the RectTransform tagged "clampedUI".
 * _isDroped is false during a drag and true after it, which lets folder triggers act only on
 * released files.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Files_script : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public bool _isDroped = true;
    RectTransform rectTransform;
    Canvas canvas;

    RectTransform boundaryArea;


    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
        GameObject _rect = GameObject.FindGameObjectWithTag("clampedUI");
        boundaryArea = _rect.GetComponent<RectTransform>();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Turning off raycast hits while dragging lets pointer events reach whatever lies under
        // the dragged file.
        GetComponent<Image>().raycastTarget = false;
        _isDroped = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Pointer delta is in screen pixels, so dividing by the canvas scale factor converts it to
        // anchored units.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;

        if (boundaryArea != null)
        {
            ClampToBoundary();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<Image>().raycastTarget = true;
        _isDroped = true;
    }
    /// <summary>
    /// Corners 0 and 2 are bottom-left and top-right. The pivot is kept inside the boundary inset
    /// by half the object's size, which holds the whole rect inside when the pivot is centred. For
    /// example, with a boundary x of 0 to 10 and a width of 2, the pivot x is clamped to 1 to 9.
    /// </summary>
    private void ClampToBoundary()
    {
        Vector3[] boundaryCorners = new Vector3[4];
        boundaryArea.GetWorldCorners(boundaryCorners);

        Vector3[] objCorners = new Vector3[4];
        rectTransform.GetWorldCorners(objCorners);

        float objWidth = objCorners[2].x - objCorners[0].x;
        float objHeight = objCorners[2].y - objCorners[0].y;

        Vector3 pos = rectTransform.position;
        float clampedX = Mathf.Clamp(pos.x, boundaryCorners[0].x + objWidth/2, boundaryCorners[2].x - objWidth/2);
        float clampedY = Mathf.Clamp(pos.y, boundaryCorners[0].y + objHeight / 2, boundaryCorners[2].y - objHeight / 2);

        rectTransform.position = new Vector3(clampedX, clampedY, pos.z);
    }
}
