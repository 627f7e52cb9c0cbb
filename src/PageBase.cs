/*
 * Shared show and hide behaviour for UI pages, fading a required CanvasGroup on unscaled time so
 * the fades also run while timeScale is zero. IsRuning stays true from the start of a fade until
 * its completion callback, marking a transition in progress.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class PageBase : MonoBehaviour
{
    //------------------------
    // Component Of Object
    //------------------------
    public PageAnimation PageAnimation;
    public CanvasGroup CanvasGroup;

    //------------------------
    // Const Variable
    //------------------------
    public const float InTime = 0.3f;
    public const float OutTime = 0.3f;

    //------------------------
    // Variable Want Showing In Editor
    //------------------------
    public bool IsRuning = false;
    public bool PageOrder = true;

    //---------------------
    // Override Function
    //---------------------
    public virtual void Awake()
    {
        PageAnimation = GetComponent<PageAnimation>();
    }

    public virtual void ShowPage()
    {
        IsRuning = true;
        // Alpha is reset to 0 before the fade-in, so a page shown again after a partial fade
        // starts invisible.
        CanvasGroup.alpha = 0;
        CanvasGroup.DOFade(1, InTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(delegate()
        {
            IsRuning = false;
        });
        if (PageOrder)
        {
            // With PageOrder set, the page moves to the end of its parent's children so it draws
            // above its siblings.
            this.transform.SetAsLastSibling();
        }
        gameObject.SetActive(true);
    }

    public virtual void HidePage()
    {
        IsRuning = true;
        CanvasGroup.DOFade(0, OutTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(delegate()
        {
            IsRuning = false;
            // The object is deactivated only after the fade completes, so the page stays visible
            // while it fades out.
            gameObject.SetActive(false);
        });
    }

    public virtual void ShowPageWithoutOrder()
    {
        IsRuning = true;
        CanvasGroup.alpha = 0f;
        CanvasGroup.DOFade(1, InTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(delegate()
        {
            IsRuning = false;
        });

        gameObject.SetActive(true);
    }

    public virtual void Close()
    {

    }

    public void SetSelectButton(ref Button button)
    {
    }

    public void SetDeselectButton(ref Button button)
    {
    }

    public void ChangeTab(ref GameObject currentTab, ref GameObject nextTab)
    {

    }

    public void ButtonScaleAnimation(RectTransform rect)
    {
        rect.localScale = Vector3.one;
        // X and Y pulse endlessly between 1 and 1.1, with Y starting 0.2 seconds later, which
        // gives an uneven wobble.
        rect.DOScaleX(1.1f, 0.3f).SetLoops(-1, LoopType.Yoyo);
        rect.DOScaleY(1.1f, 0.3f).SetLoops(-1, LoopType.Yoyo).SetDelay(0.2f);
    }
}
