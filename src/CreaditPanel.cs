using UnityEngine;

/// <summary>
/// UI Credit Panel
/// </summary>
public class CreaditPanel : MonoBehaviour {
	public void BackClick() {
		UIManager.Instance.ActiveUI(Page.Setting, 0f, gameObject);
		gameObject.SetActive(false);
	}
}
