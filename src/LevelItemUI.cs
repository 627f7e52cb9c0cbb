/*
 * Level button on the map, styled from the highest unlocked level stored in PlayerPrefs "MaxLV".
 * Each time it is enabled it scales in from zero and colours its dots. It then picks its
 * background, overlay images and font by whether its Level is the current level, the one just
 * before it, a locked level or an older passed one. Boss buttons keep the art set in Awake and
 * only switch the overlay animation. A press bounces the button, and a click or a non-drag release
 * opens ship selection in Classic mode when GameManager allows the level.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelItemUI : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    public List<Image> Dots;
    public TextMeshProUGUI TxtLevel;

    /// <summary>
    /// This is background level
    /// </summary>
    public Image Img;

    public Image Icon;
    public int Level;
    public bool IsBoss;
    public Image img1;
    public Image img2;
    [SerializeField] private Sprite SpPass1;
    [SerializeField] private Sprite SpPass2;
    [SerializeField] private Sprite SpCurr1;
    [SerializeField] private Sprite SpCurr2;
    [SerializeField] private Sprite SpBoss1;
    [SerializeField] private Sprite SpBoss2;
    [SerializeField] private Sprite SpLock;
    [SerializeField] private Sprite SpUnLock;
    [SerializeField] private Sprite SpCurr;
    [SerializeField] private Sprite SpBoss;
    /// <summary>
    /// Fonts by state: index 0 for passed levels, 1 for the current level and 2 for boss levels.
    /// </summary>
    public TMP_FontAsset[] Font;

    private Image ImgOrigin;

    private void Awake()
    {
        ImgOrigin = GetComponent<Image>();
        // Boss art is applied once here, not in OnEnable, so a boss button keeps it on every later
        // enable.
        if(IsBoss)
        {
            img1.sprite = SpBoss1;
            img2.sprite = SpBoss2;
            img1.enabled = true;
            img2.enabled = true;
            img2.GetComponent<Animation>().enabled = false;
            TxtLevel.font = Font[2];
            TxtLevel.enabled = true;
            TxtLevel.text = Level.ToString();
        }
    }

    private void OnEnable()
    {
        int currentMax = PlayerPrefs.GetInt("MaxLV");
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.35f);
        UpdateLevelState(PlayerPrefs.GetInt("MaxLV"));
        // With MaxLV 5 on a normal button: Level 5 is current, Level 4 shows the pass overlay,
        // Level 6 and above are locked, and Level 3 or lower is plain unlocked.
        if (currentMax == Level && !IsBoss)
        {
            ImgOrigin.sprite = SpCurr;
            img1.sprite = SpCurr1;
            img2.sprite = SpCurr2;
            img1.enabled = true;
            img2.enabled = true;
            img2.GetComponent<Animation>().enabled = true;
            TxtLevel.font = Font[1];
            TxtLevel.enabled = true;
            TxtLevel.text = Level.ToString();
        }
        else if (currentMax - 1 == Level && !IsBoss)
        {
            ImgOrigin.sprite = SpUnLock;
            img1.sprite = SpPass1;
            img2.sprite = SpPass2;
            img1.enabled = true;
            img2.enabled = true;
            img2.GetComponent<Animation>().enabled = false;
            TxtLevel.font = Font[0];
            TxtLevel.enabled = true;
            TxtLevel.text = Level.ToString();
        }
        else if (currentMax < Level && !IsBoss)
        {
            ImgOrigin.sprite = SpLock;
            TxtLevel.enabled = false;
        }
        else if (Level < currentMax - 1 && !IsBoss)
        {
            ImgOrigin.sprite = SpUnLock;
            img1.enabled = img2.enabled = false;
            TxtLevel.font = Font[0];
            TxtLevel.enabled = true;
            TxtLevel.text = Level.ToString();
        }
        else if (Level == currentMax && IsBoss)
        {
            img2.GetComponent<Animation>().enabled = true;
        }
        else if (Level == currentMax - 1 && IsBoss)
        {
            img2.GetComponent<Animation>().enabled = false;
        }
    }

    public void UpdateLevelState(int _lvUnlockMax)
    {
        // Levels strictly below the unlocked maximum get yellow dots; the maximum itself and every
        // higher level get the map dot colour.
        if (Level < _lvUnlockMax)
            ActiveLevel();
        else
            DeactiveLevel();
    }

    public void ActiveLevel()
    {
        foreach (var dot in Dots)
        {
            dot.color = Color.yellow;
        }
    }

    public void DeactiveLevel()
    {
        foreach (var dot in Dots)
        {
            dot.color = ColorManager.Instance.ColorDotMap;
        }
    }

    #region Interface Handle

    public void OnPointerDown(PointerEventData eventData)
    {
        // Running tweens are killed first so the scale-in or an earlier bounce does not compete
        // with this one; the two yoyo loops grow the button to 1.1 and bring it back to the scale
        // it had when pressed.
        transform.DOKill(false);
        transform.DOScale(Vector3.one * 1.1f, 0.1f).SetLoops(2, LoopType.Yoyo);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SoundController.Instance.SoundButtonClick();

        if (GameManager.Instance.CanOpenLevel(Level))
        {
            GameManager.Instance.LevelCurrent = Level;
            GameManager.Instance.StateUIs = StateUI.SelectShip;
            GameManager.Instance.TypeMode = GameManager.TypeModeGame.Classic;
            UIManager.Instance.ListUI[(int)Page.SelectShip].SetActive(true);
            UIManager.Instance.ListUI[(int)Page.Map].SetActive(false);
            // CurPage is set by hand because the pages are toggled directly instead of through
            // ActiveUI.
            UIManager.Instance.CurPage = UIManager.Instance.ListUI[(int)Page.SelectShip];
        }
        else
        {
            Debug.Log("<color=red>----->Level is lock</color>");
        }
    }

    private void OnDisable()
    {
        // The next OnEnable resets the scale to zero before growing again.
        transform.DOScale(0f, 0.2f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A press that became a scroll of the list is no tap.
        if (!eventData.dragging && GameManager.Instance.CanOpenLevel(Level))
        {
            GameManager.Instance.LevelCurrent = Level;
            GameManager.Instance.StateUIs = StateUI.SelectShip;
            GameManager.Instance.TypeMode = GameManager.TypeModeGame.Classic;
            UIManager.Instance.ListUI[(int)Page.SelectShip].SetActive(true);
            UIManager.Instance.ListUI[(int)Page.Map].SetActive(false);
            UIManager.Instance.CurPage = UIManager.Instance.ListUI[(int)Page.SelectShip];
        }
    }

    #endregion
}
