/*
 * Enemy that swaps its sprite from green to yellow to red as its health falls. On death it posts
 * death and score events, drops loot, counts an achievement for the current game mode and returns
 * to the pool.
 */
using DG.Tweening;
using UnityEngine;

public class E15_16 : Enemy
{
    public SpriteRenderer Sprites;
    public Sprite SpGreen;
    public Sprite SpYellow;
    public Sprite SpRed;
    public E15_16() { }

    public override void OnEnable()
    {
        base.OnEnable();
        Sprites.sprite = SpGreen;
    }
    public override void OnHealthChange(float value)
    {
        //Gọi âm thanh bị bắn
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyHit);

        // A health ratio of 0.7 or more leaves the current sprite, a ratio of 0.5 picks yellow,
        // and 0.3 or below picks red; a re-enabled enemy starts green again through OnEnable.
        if (healthEnemy.CurrentHealth / healthEnemy.MaxHealth > 0.3f
            && healthEnemy.CurrentHealth / healthEnemy.MaxHealth < 0.7f)
        {
            Sprites.sprite = SpYellow;
        }
        else if (healthEnemy.CurrentHealth / healthEnemy.MaxHealth <= 0.3f)
        {
            Sprites.sprite = SpRed;
        }
    }

    public override void OnEnemyDie()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyDie);
        this.PostEvent(EventID.OnEnemyDie, gameObject.name);
        this.PostEvent(EventID.OnEnemyScore, Score);
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_E1516, transform.position, Quaternion.identity);
        DropItem(itemDrop);
        DropCoin(coinDrop);
        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            // Slot 0 counts Classic kills and slot 1 counts Endless kills, while other modes add
            // nothing.
            GameData.DataAchievements.ArrayAchievements[0]++;
        }
        else if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Endless)
        {
            GameData.DataAchievements.ArrayAchievements[1]++;
        }
        PoolManagerController.Enemy.Despawn(transform);
    }
}
