/*
 * Watches a ScrollRect each frame and raises requestMoreContensEvent once the content has been
 * pulled past the far end of its scroll range by more than minOutRangeOffset for longer than
 * minOutRangeDuration seconds. Update first runs the scrollbar auto-hide fade, then calls
 * CheckOutRange, which passes each enabled axis to the static CheckAnchorPositionRange to get the
 * allowed anchoredPosition range and the overshoot test. hasSendEvent and currentOutRangeRangeTime
 * carry state between frames, so the event fires once per overshoot and rearms when the content
 * comes back in range.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ScrollRectAdjust : MonoBehaviour
{
    public ScrollRect scrollRect;

    public RectTransform scrollRectRectTransform;
    public RectTransform contentRectTransform;

    /// <summary>
    /// Set when the event is raised and cleared by Update only when CheckOutRange reports in range;
    /// calling InvokeRequestMoreContensEvent directly also sets it and holds back the automatic
    /// event.
    /// </summary>
    bool hasSendEvent = false;
    [Header("Position Range")]
    public bool inOutRangeState;

    public UnityEvent requestMoreContensEvent = new UnityEvent();

    float currentOutRangeRangeTime = 0;
    public float minOutRangeDuration = 0.5f;
    public float minOutRangeOffset = 10;


    Vector2 scrollRectSize = Vector2.zero;
    Vector2 contentSize = Vector2.zero;

    Vector2 contentSizeOffset = Vector2.zero;

    [SerializeField] Vector2 contentHorizontalPositionRange = Vector2.zero;
    [SerializeField] Vector2 contentVerticalPositionRange = Vector2.zero;

    [SerializeField] Vector2 currentContentPosition = Vector2.zero;

    Vector2 anchorPositionOffset = Vector2.zero;
    Vector2 pivotPositionOffset = Vector2.zero;

    [Header("Auto Hide Scroll Bar")]
    [SerializeField] float autoHideFadeTime = 1;
    [SerializeField] float autoHideScrollInterval = 5;
    /// <summary>
    /// Counts down from autoHideScrollInterval; it starts at zero, so no fading happens until
    /// ResetAutoHideTimeLeft is called.
    /// </summary>
    float autoHideScrollIntervalTimeLeft = 0;
    [SerializeField] CanvasGroup autoHideScrollbarCanvasGroup = null;

    public void InvokeRequestMoreContensEvent()
    {
        hasSendEvent = true;
        requestMoreContensEvent.Invoke();
    }

    public void ResetAutoHideTimeLeft()
    {
        autoHideScrollIntervalTimeLeft = autoHideScrollInterval;
    }

    public void Reset()
    {
        GetItems();
    }

    [ContextMenu("GetItems")]
    void GetItems()
    {
        if (scrollRect == null)
        {
            scrollRect = gameObject.GetComponent<ScrollRect>();
        }
        if (scrollRect != null)
        {
            // If either reference is missing, both are overwritten from the ScrollRect: its own
            // RectTransform supplies the viewport size and its content the content size.
            if (scrollRectRectTransform == null || contentRectTransform == null)
            {
                scrollRectRectTransform = scrollRect.GetComponent<RectTransform>();
                contentRectTransform = scrollRect.content;
            }
        }
    }
    void Start()
    {
    }

    void Update()
    {
        CheckAutoHideScrollBar();
        if (scrollRect == null)
        {
            return;
        }
        currentContentPosition = scrollRect.content.anchoredPosition;
        inOutRangeState = CheckOutRange();

        if (inOutRangeState)
        {
            // Unscaled time keeps the timer running when Time.timeScale is zero.
            currentOutRangeRangeTime += Time.unscaledDeltaTime;

            if (!hasSendEvent && currentOutRangeRangeTime > minOutRangeDuration)
            {
                InvokeRequestMoreContensEvent();
            }
        }
        else
        {
            hasSendEvent = false;
            currentOutRangeRangeTime = 0;
        }
    }

    void CheckAutoHideScrollBar()
    {
        if (autoHideScrollbarCanvasGroup != null && autoHideScrollIntervalTimeLeft > 0)
        {
            autoHideScrollIntervalTimeLeft -= Time.unscaledDeltaTime;
            // With interval 5 and fade time 1 the alpha stays 1 for the first 4 seconds, then
            // falls linearly: 0.25 seconds left gives alpha 0.25. On the frame the time left drops
            // below zero, Max(0, ...) sets alpha to exactly 0, and after that the block stops
            // running.
            if (autoHideScrollIntervalTimeLeft > autoHideFadeTime)
            {
                autoHideScrollbarCanvasGroup.alpha = 1;
            }
            else
            {
                // A fade time of zero or less would divide by zero, so the bar is hidden at once
                // instead.
                if (autoHideFadeTime <= 0)
                {
                    autoHideScrollbarCanvasGroup.alpha = 0;
                }
                else
                {
                    autoHideScrollbarCanvasGroup.alpha = Mathf.Lerp(0, 1, Mathf.Max(0, autoHideScrollIntervalTimeLeft / autoHideFadeTime));
                }
            }
        }

    }

    public bool CheckOutRange()
    {
        bool result = false;

        scrollRectSize = scrollRectRectTransform.rect.size;
        contentSize = contentRectTransform.rect.size;
        contentSizeOffset = contentSize - scrollRectSize;

        currentContentPosition = scrollRect.content.anchoredPosition;

        if (scrollRect.horizontal)
        {
            if (CheckAnchorPositionRange(ref contentHorizontalPositionRange, ref contentSizeOffset.x,
                ref anchorPositionOffset.x, ref pivotPositionOffset.x,
                currentContentPosition.x, minOutRangeOffset,
                scrollRectSize.x, contentSize.x,
                contentRectTransform.anchorMin.x, contentRectTransform.anchorMax.x, contentRectTransform.pivot.x)
                )
            {
                result = true;
            }

        }
        if (scrollRect.vertical)
        {
            if (CheckAnchorPositionRange(ref contentVerticalPositionRange, ref contentSizeOffset.y,
                ref anchorPositionOffset.y, ref pivotPositionOffset.y,
                currentContentPosition.y, minOutRangeOffset,
                scrollRectSize.y, contentSize.y,
                contentRectTransform.anchorMin.y, contentRectTransform.anchorMax.y, contentRectTransform.pivot.y)
                )
            {
                result = true;
            }

        }

        return result;
    }




    /// <summary>
    /// Works out, for one axis, the anchoredPosition range over which the content can move inside
    /// the viewport, writing it and the intermediate offsets through the ref parameters. It starts
    /// centred on zero, as for centred anchors and pivot, and shifts it for other anchors and
    /// pivots. Content smaller than the viewport gets a zero-width range.
    /// </summary>
    public static bool CheckAnchorPositionRange(ref Vector2 range, ref float freeMoveSizeOffset, ref float anchorPositionOffset, ref float pivotPositionOffset,
        float currentPosition, float maxOffset, float scrollRectSizeValue, float contentSizeValue,
        float contentAnchorMin, float contentAnchorMax, float contentPivot)
    {
        freeMoveSizeOffset = contentSizeValue - scrollRectSizeValue;

        if (freeMoveSizeOffset < 0)
        {
            freeMoveSizeOffset = 0;
        }

        range.x = -freeMoveSizeOffset / 2f;
        range.y = freeMoveSizeOffset / 2f;

        anchorPositionOffset = scrollRectSizeValue * ((1 - contentPivot) * (0.5f - contentAnchorMin) + contentPivot * (0.5f - contentAnchorMax));
        pivotPositionOffset = contentSizeValue * (contentPivot - 0.5f);

        // Example: viewport 400, content 1000, anchors and pivot at 1. The free space of 600 gives
        // -300..300, the anchor offset is 400 * (0.5 - 1) = -200 and the pivot offset is 1000 *
        // 0.5 = 500, so the range becomes 0..600.
        range += Vector2.one * (anchorPositionOffset + pivotPositionOffset);

        // Only overshoot past the upper end counts: with that range and maxOffset 10, a position
        // of 611 returns true, while any position at or below 610, including negative ones,
        // returns false.
        return currentPosition - range.y > maxOffset;
    }
}
