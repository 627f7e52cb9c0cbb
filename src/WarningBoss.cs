/*
 * On enable, shows Eff for two seconds, grows the transform vertically over 0.3 s, then squashes
 * it flat after 2 s; disabling kills its tweens.
 */
using DG.Tweening;
using UnityEngine;

public class WarningBoss : MonoBehaviour
{
    [HideInInspector]
    public EffectBase Pool;
    public GameObject Eff;

    private void OnEnable()
    {
        Eff.SetActive(true);
        Invoke("HideEff", 2);
        transform.localScale = new Vector3(1,0,1);
        transform.DOScale(Vector3.one, 0.3f);
        transform.DOScale(new Vector3(1, 0, 1), 0.5f).SetDelay(2);
    }

    public void HideEff()
    {
        Eff.SetActive(false);
    }

    private void OnDisable()
    {
        transform.DOKill();
    }
}
