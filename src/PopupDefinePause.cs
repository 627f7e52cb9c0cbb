/*
 * A reusable yes/no popup whose two buttons raise YesEvent and NoEvent; a click with no subscriber
 * does nothing, and the caller sets the title and closes it.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class PopupDefinePause : MonoBehaviour
{
    public TextMeshProUGUI TxtTitle;
    public Button BtnYes;
    public Button BtnNo;


    public event Action YesEvent;
    public event Action NoEvent;

    void Start()
    {
        BtnYes.onClick.AddListener(Yesclick);
        BtnNo.onClick.AddListener(Noclick);
    }

    void Yesclick()
    {
        if (YesEvent != null)
            YesEvent();
    }

    void Noclick()
    {
        if (NoEvent != null)
            NoEvent();
    }
}
