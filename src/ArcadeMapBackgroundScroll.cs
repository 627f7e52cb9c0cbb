/*
 * Moves a background rect vertically in step with a ScrollRect; OnScroll is meant as the scroll's
 * value-changed handler.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using DG.Tweening;

public class ArcadeMapBackgroundScroll : MonoBehaviour
{
    public RectTransform Rect;
    public float Retio;
    Vector2 vtScroll;
    
    void Start()
    {
        Retio = 0.00078125f;
    }
    public void OnScroll(ScrollRect scroll) {
        // Retio is 1/1280, so y = (1 - normalized) * 1280 - 546.5. At the top (1) y is -546.5, and
        // at the bottom (0) y is 733.5.
        vtScroll.y = (1 - scroll.verticalNormalizedPosition) / Retio - 546.5f; 
        Rect.anchoredPosition = vtScroll;
    }
}
