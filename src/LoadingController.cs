/*
 * Runs a door-style loading transition. The Top and Down panels close over the screen, the Center
 * image blinks, and then the panels slide apart and the object deactivates itself. Start plays
 * only the blink-and-open half once at launch, with a shorter version in the Windows editor.
 * Loading plays the full close-blink-open cycle on demand, and each enable shows a random tip.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class LoadingController : MonoBehaviour {
    public RectTransform Top;
    public RectTransform Down;
    public Image Center;

    public TextMeshProUGUI TxtTip;

    readonly string[] Tips = new string[]{
    "Upgrade your ship to destroy enemies faster",
    "Gather all 5 ships to unlock the 6th ship with particular style",
    "You can change the control method in Setting",
    "Fastest way to get coins is completing Daily Missions and Achievements",
    "Defeat the boss for first time will unlock its own Drone",
    "Each ship has different type of bullet and different damage"
    };

    void Awake() {
        // Awake places the panels at their closed positions, so the first frame shows the doors
        // shut.
        Top.anchoredPosition = new Vector2(-0.5f, -365);
        Down.anchoredPosition = new Vector2(-0.5f, 354);
    }

    void OnEnable() {
        // Random.Range with ints excludes the upper bound, so any of the six tips can be chosen.
        TxtTip.text = Tips[Random.Range(0, Tips.Length)];
    }

    void Start() {
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            // In the editor a single 0.1s color tween replaces the longer blink.
            Center.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.1f).SetLoops(1,LoopType.Yoyo).OnComplete(() => {
                Center.gameObject.SetActive(false);
                Top.DOAnchorPosY(365, 0.1f).SetEase(Ease.Linear);
                Down.DOAnchorPosY(-354, 0.1f).SetEase(Ease.Linear).OnComplete(()=> {
                    this.gameObject.SetActive(false);
                });
            });
        }
        else {
            // Ten yoyo loops of 0.3s make about a 3 second blink before the doors open.
            Center.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.3f).SetLoops(10, LoopType.Yoyo).OnComplete(() => {
                Center.gameObject.SetActive(false);
                Top.DOAnchorPosY(365, 0.2f).SetEase(Ease.Linear);
                Down.DOAnchorPosY(-354, 0.2f).SetEase(Ease.Linear).OnComplete(() => {
                    this.gameObject.SetActive(false);
                });
            });
        }
    }

    public void Loading() {
        SoundController.PlaySoundEffect(SoundController.Instance.LoadingDoor);
        Top.DOAnchorPosY(-365, 0.3f).SetEase(Ease.Linear);
        Center.color = ColorManager.Instance.ColorDefault;
        Down.DOAnchorPosY(352, 0.3f).SetEase(Ease.Linear).OnComplete(() => {
            // StartCoroutine cannot run on an inactive object, so the delay only starts while it
            // is active.
            if (gameObject.activeInHierarchy)
                StartCoroutine(DeActiveLoading(0.1f));
        });
    }

    IEnumerator DeActiveLoading(float second) {
        yield return new WaitForSeconds(second);
        DeActiveCenter();
    }
    
    void DeActiveCenter() {
        Center.gameObject.SetActive(true);
        // Three 0.15s yoyo loops blink the center; then the doors open and the whole object hides.
        Center.DOColor(ColorManager.Instance.ColorDefaultOpacity, 0.15f).SetLoops(3, LoopType.Yoyo).OnComplete(() => {
            Center.gameObject.SetActive(false);
            Top.DOAnchorPosY(365, 0.2f).SetEase(Ease.Linear);
            Down.DOAnchorPosY(-352, 0.2f).SetEase(Ease.Linear).OnComplete(() => {
                this.gameObject.SetActive(false);
            });
        });
    }

}
