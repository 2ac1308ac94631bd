/*
 * Replaces a Scrollbar's handle with a visible clone that can be placed freely, plus an invisible
 * hit area stretched across the bar, and keeps the clone and scrollbar.value in step. Start hides
 * the original handle image and builds both clones. The pointer and drag callbacks move the clone
 * to the pointer and clamp it onto the bar. While drag is true, Update turns the clone's position
 * into scrollbar.value; otherwise Update places the clone from scrollbar.value. OffsetPercent and
 * OffsetValue map between the two in each direction, and MaxOffsetValue gives the clamp limit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollbarAdjust : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler, IEndDragHandler
{
    public Scrollbar scrollbar;
    public ScrollRect scrollRect;
    public RectTransform scrollBarRect;
    public RectTransform handle;
    public RectTransform targetCloneHandle;
    public Vector2 targetAnchorPosition;

    public RectTransform expandArea;

    /// <summary>
    /// Set on pointer down and cleared on pointer up; it decides which way Update syncs.
    /// </summary>
    public bool drag = false;
    /// <summary>
    /// Multiplier for the hit area's thickness across the bar; 1 keeps the bar's own thickness.
    /// </summary>
    public float expandScrollBarAreaValue = 1;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; it takes the Scrollbar
    /// on the same object and that scrollbar's handle.
    /// </summary>
    public void Reset()
    {
        scrollbar = gameObject.GetComponent<Scrollbar>();
        if (scrollbar)
        {
            handle = scrollbar.handleRect;
            scrollBarRect = scrollbar.GetComponent<RectTransform>();
        }
    }
    void Awake()
    {

    }

    void Start()
    {
        CloneHandle();
    }

    [ContextMenu("CloneHandle")]
    void CloneHandle()
    {
        if (handle != null)
        {
            // The original handle stays in the hierarchy but is no longer drawn; the clone made by
            // SetAnchor is shown instead.
            handle.gameObject.GetComponent<Image>().enabled = false;
            SetExpandArea();
            SetAnchor();
        }
    }

    void SetExpandArea()
    {
        if (expandArea == null)
        {
            // A copy of the handle with an enabled but fully transparent Image, parented next to
            // it, so it is invisible yet still a graphic.
            expandArea = Instantiate(handle.gameObject).GetComponent<RectTransform>();
            expandArea.GetComponent<Image>().enabled = true;
            expandArea.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            expandArea.SetParent(handle.parent, false);
            expandArea.name = "ExpandScrollArea";
        }
        expandArea.anchorMin = Vector2.one * 0.5f;
        expandArea.anchorMax = Vector2.one * 0.5f;
        expandArea.pivot = Vector2.one * 0.5f;
        expandArea.anchoredPosition = Vector3.zero;
        expandArea.rotation = Quaternion.identity;
        expandArea.localScale = Vector3.one;

        // Horizontal bars keep the bar's width and scale its height; vertical bars keep the height
        // and scale the width.
        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.rect.size.x, scrollBarRect.rect.size.y * expandScrollBarAreaValue);
        }
        else
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.rect.size.x * expandScrollBarAreaValue, scrollBarRect.rect.size.y);
        }
    }

    [ContextMenu("SetAnchor")]
    void SetAnchor()
    {
        if (targetCloneHandle == null)
        {
            targetCloneHandle = Instantiate(handle.gameObject).GetComponent<RectTransform>();
            targetCloneHandle.GetComponent<Image>().enabled = true;
            targetCloneHandle.SetParent(handle.parent, false);
            // Making the clone the scrollbar's target graphic moves the scrollbar's colour
            // transitions onto the visible handle.
            scrollbar.targetGraphic = targetCloneHandle.GetComponent<Image>();
        }
        // Update calls this through AdjustRect or AdjustScrollValue, so the centred anchors and
        // the length along the axis (bar length times scrollbar.size) follow any resize;
        // anchoredPosition is left alone.
        targetCloneHandle.anchorMin = Vector2.one * 0.5f;
        targetCloneHandle.anchorMax = Vector2.one * 0.5f;
        targetCloneHandle.pivot = Vector2.one * 0.5f;
        targetCloneHandle.rotation = Quaternion.identity;
        targetCloneHandle.localScale = Vector3.one;
        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.rect.size.x * scrollbar.size, scrollBarRect.rect.size.y);
        }
        else
        {
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.rect.size.x, scrollBarRect.rect.size.y * scrollbar.size);
        }
    }

    void Update()
    {
        if (!drag)
        {
            AdjustRect();
        }
        else
        {
            AdjustScrollValue();
        }
    }
    void AdjustScrollValue()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            SetAnchor();
            targetAnchorPosition = targetCloneHandle.anchoredPosition;
            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
            {
                scrollbar.value = OffsetValue(targetAnchorPosition.y, scrollBarRect.rect.size.y);
            }
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
            {
                scrollbar.value = OffsetValue(-targetAnchorPosition.y, scrollBarRect.rect.size.y);
            }
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
            {
                scrollbar.value = OffsetValue(targetAnchorPosition.x, scrollBarRect.rect.size.x);
            }
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
            {
                scrollbar.value = OffsetValue(-targetAnchorPosition.x, scrollBarRect.rect.size.x);
            }
        }
        else
        {
            // Without the clone, the scrollbar or its RectTransform there is nothing to sync, so
            // the component disables itself and Update stops running.
            enabled = false;
        }
    }

    [ContextMenu("AdjustRect")]
    void AdjustRect()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            SetAnchor();
            targetAnchorPosition = targetCloneHandle.anchoredPosition;
            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
            {
                targetAnchorPosition.y = OffsetPercent() * scrollBarRect.rect.size.y;
            }
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
            {
                // TopToBottom and RightToLeft negate the offset because for them a higher value
                // lies toward negative y or x.
                targetAnchorPosition.y = -OffsetPercent() * scrollBarRect.rect.size.y;
            }
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
            {
                targetAnchorPosition.x = OffsetPercent() * scrollBarRect.rect.size.x;
            }
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
            {
                targetAnchorPosition.x = -OffsetPercent() * scrollBarRect.rect.size.x;
            }
            targetCloneHandle.anchoredPosition = targetAnchorPosition;
        }
        else
        {
            enabled = false;
        }
    }

    /// <summary>
    /// Offset of the handle centre from the bar centre, as a fraction of bar length. Example: value
    /// 1 and size 0.2 give 0.5 * 0.8 = 0.4. On a 300-long bar the centre then sits at 120, and with
    /// a half length of 30 the handle's edge meets the bar's end at 150.
    /// </summary>
    public float OffsetPercent()
    {
        var result = 0f;
        result = (scrollbar.value - 0.5f) * (1 - scrollbar.size);
        return result;
    }

    /// <summary>
    /// Inverse of OffsetPercent. With offset 120, length 300 and size 0.2: 120/300/0.8 + 0.5 = 1.
    /// With size 1 the handle has no travel, and the value stays as it is.
    /// </summary>
    public float OffsetValue(float offset, float length)
    {
        var result = 0f;
        if (scrollbar.size >= 1) return scrollbar.value;
        result = offset / length / (1 - scrollbar.size) + 0.5f;
        return result;
    }

    /// <summary>
    /// Largest OffsetPercent, reached at value 0 or 1; ClampHandle multiplies it by the bar length,
    /// so 0.4 on a 300-long bar gives limits of -120 and 120.
    /// </summary>
    public float MaxOffsetValue()
    {
        var result = 0f;
        result = (1 - scrollbar.size) * 0.5f;
        return result;
    }

    public void UpDateScrollRect()
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The clone is moved before drag is cleared; from the next Update on, AdjustRect places it
        // again from scrollbar.value.
        targetCloneHandle.position = eventData.position;
        drag = false;
        ClampHandle();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        drag = true;
        // The pointer's screen position is written straight into the clone's world position, and
        // ClampHandle then pulls it back within the limits on the bar's axis.
        targetCloneHandle.position = eventData.position;
        ClampHandle();

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    public void OnDrag(PointerEventData eventData)
    {
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    [ContextMenu("ClampHandle")]
    public void ClampHandle()
    {
        targetAnchorPosition = targetCloneHandle.anchoredPosition;
        if (scrollbar.direction == Scrollbar.Direction.LeftToRight || scrollbar.direction == Scrollbar.Direction.RightToLeft)
        {
            // The cross axis is zeroed so the handle stays centred on the bar.
            targetAnchorPosition.x = Mathf.Clamp(targetAnchorPosition.x, -scrollBarRect.rect.size.x * MaxOffsetValue(), scrollBarRect.rect.size.x * MaxOffsetValue());
            targetAnchorPosition.y = 0;
        }
        else
        {
            targetAnchorPosition.x = 0;
            targetAnchorPosition.y = Mathf.Clamp(targetAnchorPosition.y, -scrollBarRect.rect.size.y * MaxOffsetValue(), scrollBarRect.rect.size.y * MaxOffsetValue());
        }
        targetCloneHandle.anchoredPosition = targetAnchorPosition;
    }
}
