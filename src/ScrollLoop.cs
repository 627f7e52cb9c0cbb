/*
 * A looping carousel over its transform's children. A horizontal swipe focuses the next child
 * (swipe left) or the previous one (swipe right), wrapping round; the children slide so the
 * focused one is centred, the others in a row beside it, and OnFocusComplete reports the new
 * CurIndex when the slide ends.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollLoop : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public int CurIndex;
    /// <summary>
    /// Local x distance between two children.
    /// </summary>
    public float Spacing = 400f;
    /// <summary>
    /// Shortest horizontal drag, in screen pixels, that counts as a swipe.
    /// </summary>
    public float SwipeThreshold = 50f;
    public float MoveTime = 0.3f;

    public event Action<int> OnFocusComplete;

    private float _downX;
    private bool _moving;

    void Start()
    {
        Layout(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _downX = eventData.position.x;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float dx = eventData.position.x - _downX;
        int count = transform.childCount;
        if (_moving || count == 0 || Mathf.Abs(dx) < SwipeThreshold)
        {
            return;
        }
        int step = dx < 0 ? 1 : -1;
        CurIndex = ((CurIndex + step) % count + count) % count;
        Layout(true);
    }

    /// <summary>
    /// Puts each child at its offset from the focused one, wrapped so that about half of them are
    /// on either side.
    /// </summary>
    void Layout(bool animate)
    {
        int count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            int offset = ((i - CurIndex) % count + count) % count;
            if (offset > count / 2)
            {
                offset -= count;
            }
            Transform child = transform.GetChild(i);
            Vector3 target = child.localPosition;
            target.x = offset * Spacing;
            if (i == CurIndex && animate)
            {
                _moving = true;
                child.DOLocalMove(target, MoveTime).OnComplete(FocusComplete);
            }
            else if (animate && Mathf.Abs(target.x - child.localPosition.x) <= Spacing * 1.5f)
            {
                child.DOLocalMove(target, MoveTime);
            }
            else
            {
                // A child wrapping round to the other end jumps there rather than crossing the row.
                child.localPosition = target;
            }
        }
    }

    void FocusComplete()
    {
        _moving = false;
        OnFocusComplete?.Invoke(CurIndex);
    }
}
