/*
 * Switch widget whose IsOn setter redraws it only when the value actually changes. Start draws the
 * initial state once.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{

    public Color ColorOn;
	public Color ColorOff;

	public bool ChangeColor;

    private bool _isOn;

    public bool IsOn
    {
        get { return _isOn; }
        set
        {
            if (value != _isOn)
            {
                _isOn = value;
                ChangeState();
            }
        }
    }

	public Image Bg;
	public Image Choose;
	private float _duration = 0.2f;

	public TextMeshProUGUI TxtContent;
	public Image ImgContent1;
	public Image ImgContent2;

	// Use this for initialization
	private void Start () {
		ChangeState();
	}

	public void ChangeState () {
		ChangeSprite();
	}

	public void ChangeSprite() {
        
		if (ChangeColor) {
			Bg.color = IsOn ? ColorOn : ColorOff;
			Choose.color = IsOn ? ColorOn : ColorOff;
		}

		// The knob slides to x = +20 when on and -20 when off over 0.2 s, and pulses to 1.1 scale
		// and back. SetUpdate(true) keeps both tweens running when Time.timeScale is 0.
		Choose.GetComponent<RectTransform> ().DOAnchorPos (IsOn ? Vector2.right * 20 : Vector2.left * 20, _duration).SetUpdate(true);
		Choose.transform.DOScale (Vector3.one * 1.1f, 0.1f).SetLoops(2,LoopType.Yoyo).SetUpdate(true);
		if (TxtContent != null) {
			TxtContent.color = IsOn ? ColorOn : ColorOff;
		}
		if (ImgContent1 != null) {
			ImgContent1.color = IsOn ? ColorOn : ColorOff;
		}
		if (ImgContent2 != null) {
			// ImgContent2 takes the opposite colour to ImgContent1.
			ImgContent2.color = !IsOn ? ColorOn : ColorOff;
		}
	}
}
