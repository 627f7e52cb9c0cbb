/*
 * Shows one reward picture for the slot a spin lands on. Start subscribes a handler to the
 * dispatcher's OnReward event, the handler maps the slot id to an image through ActiveCoin, and
 * OnDestroy removes that same handler.
 */
using System;
using TMPro;
using UnityEngine.UI;
using UnityEngine;

public class RewardCoinSpin : MonoBehaviour
{
    [SerializeField] private Image S4;
    [SerializeField] private Image S5;
    [SerializeField] private Image D2;
    [SerializeField] private Image D3;
    [SerializeField] private Image Coin;
    [SerializeField] private TextMeshProUGUI TxtReward;

    /// <summary>
    /// Kept so OnDestroy can remove the exact delegate instance that was registered.
    /// </summary>
    private Action<object> _onRewardListener;

    private void Start()
    {
        // The payload is unboxed to int, so a payload of any other type throws here.
        _onRewardListener = (param) => { OnReward((int)param); };
        EventDispatcher.Instance.RegisterListener(EventID.OnReward, _onRewardListener);
    }

    void OnReward(int _id)
    {
        // Slots S1 to S3 all show Coin; an id matching no case leaves the current images
        // unchanged.
        switch (_id)
        {
            case (int)SlotID.S1:
                ActiveCoin(true, false, false, false, false);
                break;
            case (int)SlotID.S2:
                ActiveCoin(true, false, false, false, false);
                break;
            case (int)SlotID.S3:
                ActiveCoin(true, false, false, false, false);
                break;
            case (int)SlotID.S4:
                ActiveCoin(false, true, false, false, false);
                break;
            case (int)SlotID.S5:
                ActiveCoin(false, false, true, false, false);
                break;
            case (int)SlotID.S6:
                ActiveCoin(false, false, false, true, false);
                break;
            case (int)SlotID.S7:
                ActiveCoin(false, false, false, false, true);
                break;

        }
    }

    /// <summary>
    /// Sets all five images at once, so passing a single true leaves exactly one visible.
    /// </summary>
    void ActiveCoin(bool showCoin, bool showD2, bool showD3, bool showS4, bool showS5)
    {
        Coin.gameObject.SetActive(showCoin);
        D2.gameObject.SetActive(showD2);
        D3.gameObject.SetActive(showD3);
        S4.gameObject.SetActive(showS4);
        S5.gameObject.SetActive(showS5);
    }

    private void OnDestroy()
    {
        // Null if Start never ran, in which case nothing was registered.
        if (_onRewardListener != null)
        {
            EventDispatcher.Instance.RemoveListener(EventID.OnReward, _onRewardListener);
        }
    }

}
