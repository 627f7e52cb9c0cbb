/*
 * Shifts a background layer vertically in step with a ScrollRect's normalized position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BackgroundLayerScroll : MonoBehaviour
{
    public ScrollRect ScrollRect;
    public RectTransform Rect;
    public float Retio;
    Vector3 vtScroll;
    
    void Start()
    {
        // The offset is −position × (height − 1280) / 4, so a 2080-high rect at position 1 sits at
        // −200.
        Retio = 1f / (Rect.rect.height - 1280) * 4f;
        ScrollRect.onValueChanged.AddListener(arg0 =>
        {
            OnScroll();
        });
    }

    public void OnScroll()
    {
        vtScroll.y = -ScrollRect.verticalNormalizedPosition / Retio;
        Rect.anchoredPosition = vtScroll;
    }
}
