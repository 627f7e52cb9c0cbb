/*
 * Singleton that holds the effect prefabs other scripts spawn through the effect pool. Awake keeps
 * the first instance and destroys later duplicates, OnDestroy clears the static reference, and
 * Instance creates an empty manager on demand if none exists.
 */
using UnityEngine;
public class EffectManager : MonoBehaviour
{

	private static EffectManager instance;
	public static EffectManager Instance
	{
		get
		{
			if (instance == null)
			{
                // A manager made here has none of the inspector prefabs assigned, so every effect
                // field on it is null.
                var _Object = new GameObject();
                instance = _Object.AddComponent<EffectManager>();
                instance.name = "EffectManager";
                Debug.Log(_Object.name);
            }
			return instance;
		}

		set
		{
		}
	}

    public GameObject[] EnemyDie;
    public GameObject Fx_EatItem;
    public GameObject Fx_PlayerDie;
    
    [Space(20)]
    public GameObject Fx_Bullet_Boss;
    [Space(20)]
    public GameObject Fx_Boss_Die;

    [Space(20)]
    public GameObject Fx_Bullet_Explosive;
    public GameObject Fx_FireDron2;
    public GameObject Fx_Bullet5_Explosive;
    public GameObject Fx_Ice_Explosive;
    public GameObject Fx_Ice_Tu;
    public GameObject Fx_War_Boss;
    public GameObject Fx_Bolider;
    public GameObject Fx_FireShip;
    public GameObject Fx_Slash;
    public GameObject Fx_E9;
    public GameObject Fx_E10;
    public GameObject Fx_E11;
    public GameObject Fx_E1516;
    public GameObject Fx_Active_Spawn;
    public GameObject Fx_Hide_Spawn;
    public GameObject Fx_Spawn_Enemy;
    public GameObject Fx_Balloon;


    void Awake()
	{       
		// This object is kept when it is already the stored instance.
		if(instance !=null && instance.GetInstanceID() !=GetInstanceID())
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
		}
	}
    void OnDestroy()
    {
        if(instance == this)
        {
            instance = null;
        }
    }



}
