/*
 * E9 variant whose explosion hides the Fx_Duoi object, if it is set, and spawns the Fx_E11 effect.
 */
using UnityEngine;

public class E11 : E9
{

    public E11() { }

    public override void Explositive()
    {
        if(Fx_Duoi !=null)
        {
            Fx_Duoi.SetActive(false);
        }
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_E11, transform.position, Quaternion.identity);
    }
}
