/*
 * Plays a ready animation. Two offset texts slide together, an image pops in, and the group
 * squashes flat after a one-second hold. Then the image shrinks, the object hides and the optional
 * callback runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ReadyAniamation : MonoBehaviour
{
	public Text Text1;
	public Text Text2;
	public RectTransform Group;
	public RectTransform ImgTrans, Text1Trans, Text2Trans;
	public Color RedColor = Color.red, CyanColor = Color.cyan;

	public void RunEffect(System.Action calback = null)
	{
		this.gameObject.SetActive(true);
		// The layout is reset on every call so that a replay starts from the same state.
		Group.anchoredPosition = Vector2.zero;
		Group.localScale = Vector3.one;
		Text2.color = RedColor;
		Text1.color = CyanColor;
		ImgTrans.gameObject.SetActive(false);
		// Opposite 10-unit offsets make the two texts slide in from either side and meet at zero.
		Text1Trans.anchoredPosition = new Vector2(-10,10);
		Text2Trans.anchoredPosition = new Vector2(10, -10);


		Text1Trans.DOAnchorPos(Vector2.zero, 0.5f);
		Text2Trans.DOAnchorPos(Vector2.zero, 0.5f).OnComplete(()=>
		{
			Text2.color = Color.white;
			ImgTrans.gameObject.SetActive(true);
			ImgTrans.localScale = Vector2.zero;
			ImgTrans.DOScale(1, 0.3f);
			Group.DOScale(new Vector3(1, 0, 1), 0.3f).SetDelay(1).OnComplete(()=>
				{
					ImgTrans.DOScale(0, 0.3f).OnComplete(()=>
					{
						this.gameObject.SetActive(false);
						if (calback != null)
						{
							calback();
						}
					});
				});
		});
	}

}
