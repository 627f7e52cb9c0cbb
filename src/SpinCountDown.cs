/*
 * Locks a button while a local countdown runs and shows the remaining time. Awake hooks the
 * countdown's tick, completion and state events to the text and button, and Start sets the first
 * lock from Done. A click plays a sound, switches to the jackpot page and hides the parent panel.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpinCountDown : MonoBehaviour
{
    [SerializeField] public LocalCountDown _countDown;
    public TextMeshProUGUI _txtCountDown;
    public Button Btn;

    void Awake()
    {
        _txtCountDown.text = string.Empty;
        _countDown.OnTick += () => _txtCountDown.text = _countDown.GetTime();

        _countDown.OnComplete += () =>
        {
            _txtCountDown.text = string.Empty;
            Btn.interactable = true;
        };

        // Unlike OnComplete, this handler also relocks the button when the countdown is not done.
        _countDown.OnStateChanged += () =>
        {
            if (_countDown.Done)
            {
                Btn.interactable = true;
                _txtCountDown.text = string.Empty;
            }
            else
            {
                Btn.interactable = false;
            }
        };

        Btn.onClick.AddListener(ButtonClick);
    }

    private void Start()
    {
        if (_countDown.Done)
        {
            Btn.interactable = true;
        }
        else
        {
            Btn.interactable = false;
        }
    }

    void ButtonClick()
    {
        SoundController.Instance.SoundButtonClick();
        GameManager.Instance.StateUIs = StateUI.Jackpot;
        UIManager.Instance.ActiveUI(Page.DailyJackpot);
        // The parent is hidden after a yield rather than directly inside the click handler.
        StartCoroutine(ParentDeActive(0.0f));
    }

    IEnumerator ParentDeActive(float second)
    {
        yield return new WaitForSeconds(second);
        ParentDeactive();
    }

    void ParentDeactive()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
