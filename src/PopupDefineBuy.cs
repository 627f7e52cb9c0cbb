/*
 * Confirmation popup that passes its yes and no button clicks to whoever subscribed to YesEvent or
 * NoEvent. A click with no subscriber does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupDefineBuy : MonoBehaviour
{
    public event Action YesEvent;
    public event Action NoEvent;

    public Button BtnYes;
    public Button BtnNo;

    // Start is called before the first frame update
    void Start()
    {
        BtnYes.onClick.AddListener(YestBuy);
        BtnNo.onClick.AddListener(NoBuy);
    }

    private void YestBuy()
    {
        YesEvent?.Invoke();
    }

    private void NoBuy()
    {
        NoEvent?.Invoke();
    }
}
