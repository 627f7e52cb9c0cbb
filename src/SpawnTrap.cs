/*
 * A pooled enemy portal. It appears after TimeVisiable seconds, then spawns the next enemy from
 * ListEnemy every TimeRate seconds while its sprite is active, counting TotalEnemy down to zero.
 * When done, it plays a hide effect and returns itself to the enemy pool. The index lists mark
 * which spawn positions carry a power item, a super item or a coin. SpawnController sets the
 * fields and calls ClearList, the Random* methods, ActiveSprite and StartSpawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnTrap : MonoBehaviour
{
	public List<GameObject> ListEnemy;
	List<int> ListIndexPower;
	List<int> ListIndexSuper;
	List<int> ListIndexHaveCoin;
	public GameObject Sprite;
	public float TimeVisiable ;
	public float TimeRate ;
	public float Speed1;
	public float Speed2;
	public float Speed3;
	public int TotalEnemy;
	public int NumE1;
	public int NumE2;
	public int NumE3;
	public int Health1;
	public int Health2;
	public int Health3;
	public int Score1;
	public int Score2;
	public int Score3;
	public int TotalUpgrade;
	public int TotalSuper;
	public int TotalEnemyHavecoin;
	public int CoinValue;

	void Awake ()
	{
		ListEnemy = new List<GameObject> ();
		ListIndexPower = new List<int> ();
		ListIndexSuper = new List<int> ();
		ListIndexHaveCoin = new List<int> ();
	}

	IEnumerator CrtActiveSprite ()
	{
		
		yield return new WaitForSeconds (TimeVisiable);
		SoundController.PlaySoundEffect (SoundController.Instance.PortalSpawn);
		PoolManagerController.Effect.Spawn (EffectManager.Instance.Fx_Active_Spawn, transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.15f);
		Sprite.SetActive (true);
	}

	IEnumerator CrtHideSprite ()
	{
		yield return new WaitForSeconds (0.5f);
		PoolManagerController.Effect.Spawn (EffectManager.Instance.Fx_Hide_Spawn, transform.position, Quaternion.identity);
		yield return new WaitForSeconds (0.15f);
		PoolManagerController.Enemy.Despawn (this.transform);
	}

	IEnumerator CrtSpawnEnemy ()
	{
		// The spawn point is captured once when spawning starts, so the portal must already be
		// placed, and later moves don't shift it.
		Vector3 posNew = transform.position;
		posNew.y += 0.6f;
		while (true) {
			yield return new WaitForSeconds (TimeRate);
			// Ticks before the sprite appears are skipped without decrementing TotalEnemy, so
			// spawning effectively begins after ActiveSprite's delay.
			if (Sprite.activeInHierarchy) {
				PoolManagerController.Effect.Spawn (EffectManager.Instance.Fx_Spawn_Enemy, transform.position, Quaternion.identity);
				// Enemies are taken from the end of the list: with TotalEnemy 3 the order is
				// ListEnemy[2], [1], [0]. Each index is also checked against the item and coin
				// lists.
				EnemyBalloon enemy = PoolManagerController.Enemy.Spawn (ListEnemy [TotalEnemy - 1], posNew, Quaternion.identity).GetComponent<EnemyBalloon> ();
				SoundController.PlaySoundEffect (SoundController.Instance.EnemySpawn);
				enemy.ResetItem ();
				enemy.ProtectedSpawn ();
				for (int i = 0; i < ListIndexPower.Count; i++) {
					if (ListIndexPower [i] == TotalEnemy - 1) {
						enemy.itemDrop = TypeItem.Power;
					}
				}
				// Super is checked after power, but the two draws never share an index.
				for (int i = 0; i < ListIndexSuper.Count; i++) {
					if (ListIndexSuper [i] == TotalEnemy - 1) {
						enemy.itemDrop = TypeItem.Super;
					}
				}
				for (int i = 0; i < ListIndexHaveCoin.Count; i++) {
					if (ListIndexHaveCoin [i] == TotalEnemy - 1) {
						enemy.coinDrop = TypeCoin.Coin5;
					}

				}
				TotalEnemy--;
			}
			// Checked on skipped ticks too, so a portal whose TotalEnemy is 0 while its sprite is
			// still hidden despawns on that tick without spawning.
			if (TotalEnemy == 0) {
				HideSprite ();
				yield break;
			}
				
		}
	}

	public void ClearList ()
	{
		ListIndexHaveCoin.Clear ();
		ListIndexPower.Clear ();
		ListIndexSuper.Clear ();
	}

	public void RandomItemPower ()
	{
		int count = 0;
		// Loops until it finds TotalUpgrade distinct indices below TotalEnemy that the super list
		// doesn't hold. TotalUpgrade plus the super count must therefore not exceed TotalEnemy, or
		// it never returns.
		while (count < TotalUpgrade) {
			int index = Random.Range (0, TotalEnemy);
			if (ListIndexPower.Contains (index) || ListIndexSuper.Contains (index)) {
				continue;
			} else {
				ListIndexPower.Add (index);
				count++;
			}
		}
	}

	public void RandomItemSuper ()
	{
		int count = 0;
		while (count < TotalSuper) {
			int index = Random.Range (0, TotalEnemy);
			if (ListIndexSuper.Contains (index) || ListIndexPower.Contains (index)) {
				continue;
			} else {
				ListIndexSuper.Add (index);
				count++;
			}
		}
	}

	public void RandomCoin ()
	{
		int count = 0;
		// Coin indices may overlap item indices; TotalEnemyHavecoin must not exceed TotalEnemy for
		// the loop to finish.
		while (count < TotalEnemyHavecoin) {
			int index = Random.Range (0, TotalEnemy);
			if (ListIndexHaveCoin.Contains (index)) {
				continue;
			} else {
				ListIndexHaveCoin.Add (index);
				count++;
			}
		}
	}

	public void StartSpawn ()
	{	
		
		StartCoroutine (CrtSpawnEnemy ());
	}

	public void ActiveSprite ()
	{
		StartCoroutine (CrtActiveSprite ());
	}

	public void HideSprite ()
	{
		SoundController.PlaySoundEffect (SoundController.Instance.PortalDie);
		StartCoroutine (CrtHideSprite ());
	}
}
