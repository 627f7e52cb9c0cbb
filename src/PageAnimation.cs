/*
 * Base for page slide-in and slide-out effects on anchored UI positions. RunAnimationIn and
 * RunAnimationOut are empty virtual hooks for subclasses. Each Run helper tweens over 0.3 seconds
 * after an optional delay and invokes the callback when the tween completes. The helpers share
 * TempAnchor as scratch space, so after a call it holds only the last position written.
 */
using DG.Tweening;
using UnityEngine;

public class PageAnimation : MonoBehaviour
{
    public Vector2 TempAnchor;

    public virtual void RunAnimationIn(System.Action calBack = null)
    {

    }

    public virtual void RunAnimationOut(System.Action calBack = null)
    {
    }

    /// <summary>
    /// In-helpers first snap the element to the given starting coordinate, keep the other axis, and
    /// then slide it to the target; y 800 with target (0,0) starts at (current x, 800).
    /// </summary>
    public void RunInY(RectTransform obj, int y, Vector2 target, float delay = 0f, System.Action callBack = null)
    {
        TempAnchor.y = y;
        TempAnchor.x = obj.anchoredPosition.x;
        obj.anchoredPosition = TempAnchor;
        obj.DOAnchorPos(target, 0.3f)
            .OnComplete(() =>
                {
                    if (callBack != null)
                        callBack();
                })
            .SetDelay(delay);
    }

    public void RunInX(RectTransform obj, int x, Vector2 target, float delay = 0f, System.Action callBack = null)
    {
        TempAnchor.x = x;
        TempAnchor.y = obj.anchoredPosition.y;
        obj.anchoredPosition = TempAnchor;
        obj.DOAnchorPos(target, 0.3f)
            .OnComplete(() =>
            {
                if (callBack != null)
                    callBack();
            })
            .SetDelay(delay);
    }

    public void RunOutY(RectTransform obj, int y, float delay = 0f, System.Action callBack = null)
    {
        // Out-helpers move relative to the element's current position: y 500 from an anchored y of
        // 100 ends at -400.
        TempAnchor.y = obj.anchoredPosition.y - y;
        TempAnchor.x = obj.anchoredPosition.x;
        obj.DOAnchorPos(TempAnchor, 0.3f)
            .OnComplete(() =>
            {
                if (callBack != null)
                    callBack();
            })
            .SetDelay(delay);
    }

    public void RunOutX(RectTransform obj, int x, float delay = 0f, System.Action callBack = null)
    {
        TempAnchor.x = obj.anchoredPosition.x - x;
        TempAnchor.y = obj.anchoredPosition.y;
        obj.DOAnchorPos(TempAnchor, 0.3f)
            .OnComplete(() =>
            {
                if (callBack != null)
                    callBack();
            })
            .SetDelay(delay);
    }

    public void Run(RectTransform obj, int x, int y, Vector2 target, float delay = 0f, System.Action callBack = null)
    {
        TempAnchor.x = x;
        TempAnchor.y = y;
        obj.anchoredPosition = TempAnchor;
        obj.DOAnchorPos(target, 0.3f)
            .OnComplete(() =>
                {
                    if (callBack != null)
                        callBack();
                })
            .SetDelay(delay);
    }
}
