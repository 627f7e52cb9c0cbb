/*
 * Pulses the object on each pointer press, scaling it to 1.1 and back over two 0.1-second yoyo
 * steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonAnim : MonoBehaviour, IPointerDownHandler
{
	Vector3 _defaultScale;

	public ButtonAnim ()
	{
	}

	public void Awake ()
	{
		_defaultScale = transform.localScale;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		transform.DOKill ();
		// Restoring the size cached in Awake makes a tap during a running pulse restart from the
		// resting size.
		transform.localScale = _defaultScale;
		transform.DOScale (Vector3.one * 1.1f, 0.1f).SetLoops (2, LoopType.Yoyo);
	}
}
