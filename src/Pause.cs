/*
 * Drives the pause page: Continue resumes play at once, while Restart and Map first ask for
 * confirmation through the shared popup. The chosen action is stored in StatePauses and carried
 * out by YesClick when the popup raises its yes event; No only closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;


public class Pause : MonoBehaviour
{
    [SerializeField] private RectTransform RectMap, RectRestart, RectContinue;
    public PopupDefinePause PuDefine;

    private enum StatePause
    {
        None,
        Restart,
        Map,
    }

    private StatePause StatePauses;


    void Start()
    {
        // The popup handlers are subscribed once here, so PuDefine must be assigned before the
        // page starts.
        StatePauses = StatePause.None;
        PuDefine.YesEvent += YesClick;
        PuDefine.NoEvent += NoClick;
    }

    void YesClick()
    {
        // StatePauses is not cleared after use; it keeps its value until another button replaces
        // it, and None does nothing.
        switch (StatePauses)
        {
            case StatePause.Restart:
                SoundController.Instance.SoundButtonClick();
                GameHelper.TimeGameNormal();
                UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(true);
                EventDispatcherExtension.PostEvent(this, EventID.OnRestart);
                gameObject.SetActive(false);
                break;
            case StatePause.Map:

                GameHelper.TimeGameNormal();
                // Quitting restores menu music and shows the Map page before hiding gameplay; the
                // OnUI event also stops GamePlay's running coroutines.
                SoundController.PlayBackgroundSound(SoundController.Instance.Menu, true);
                UIManager.Instance.ListUI[(int)Page.Map].SetActive(true);
                UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(false);
                UIManager.Instance.BG.SetActive(true);
                EventDispatcherExtension.PostEvent(this, EventID.OnUI,1);
                gameObject.SetActive(false);
                break;
            default:
                break;
        }

        PuDefine.gameObject.SetActive(false);
    }

    void NoClick()
    {
        PuDefine.gameObject.SetActive(false);
    }

    public void Continue()
    {
        GameHelper.TimeGameNormal();
        // Undoes GamePlay.Pause step by step: normal time, Playing state, gameplay music and the
        // gameplay panel shown again.
        GameManager.Instance.GameStates = GameState.Playing;
        SoundController.Instance.SoundButtonClick();
        SoundController.PlayBackgroundSound(SoundController.Instance.GamePlay, true);
        UIManager.Instance.ListUI[(int)Page.GamePlay].SetActive(true);
        gameObject.SetActive(false);
    }

    public void Restart()
    {
        SoundController.Instance.SoundButtonClick();
        PuDefine.TxtTitle.text = "Do you want to restart this level?";
        PuDefine.gameObject.SetActive(true);
        StatePauses = StatePause.Restart;
    }

    public void Map()
    {
        SoundController.Instance.SoundButtonClick();
        StatePauses = StatePause.Map;
        PuDefine.TxtTitle.text = "Do you want to quit this level?";
        PuDefine.gameObject.SetActive(true);
    }
}
