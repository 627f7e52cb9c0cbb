/*
 * Deals melee damage on trigger contact with objects tagged ENEMY or GIFTBOX. Damage is read from
 * BulletConfig by player level and raised by DamageBonus.
 */
using UnityEngine;
public class PlayerSword : MonoBehaviour {

    public int LevelPlayer = 1;
    public int DamageBonus;
    public BulletConfig BulletConfig;

    private void Start() {
        // The level comes from the sixth ShipInfos entry and replaces the default of 1 once Start
        // runs.
        LevelPlayer = GameData.Instance.PiDatas.ShipInfos[5].Level;
    }
    private void OnTriggerEnter2D(Collider2D coll) {
        if (coll.tag == Tags.ENEMY) {
            PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_Slash, coll.transform.position, Quaternion.identity);
            // The level is one-based. For example, with Damage {10, 15, 20}, level 2 and bonus 3,
            // the damage is 15 + 3 = 18.
            int damage = BulletConfig.Damage[LevelPlayer - 1] + DamageBonus;
            IHealth health = coll.GetComponent<IHealth>();
            if (health != null) {
                health.TakeDamage(damage);
            }
        }
        if (coll.tag == Tags.GIFTBOX) {
            // Unlike the enemy case, the effect spawns at the sword's own position and is
            // reparented under the object tagged EFFECTMANAGER.
            var effect = PoolManagerController.Effect.Spawn(EffectManager.Instance.EnemyDie[0], transform.position, Quaternion.identity);
            effect.transform.SetParent(GameObject.FindGameObjectWithTag(Tags.EFFECTMANAGER).transform);
            int damage = BulletConfig.Damage[LevelPlayer - 1] + DamageBonus;
            IHealth health = coll.GetComponent<IHealth>();
            if (health != null) {
                health.TakeDamage(damage);
            }
        }
    }
}
