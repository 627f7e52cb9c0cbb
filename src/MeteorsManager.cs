/*
 * Spawns a wave's meteors from the enemy pool in random order, one every TimeSpawn seconds after
 * an initial TimeWait. There are three patterns: falling from the top at y 8, or entering from the
 * left or right edge at a tilt. Each coroutine first fills ListMeteorite from the wave's large,
 * medium and small counts, using TrapManager.Instance.MeteorsPrefabs slots 0, 1 and 2. It then
 * draws list positions without repeats and passes each chosen prefab, with a position and angle,
 * to CreateMeteori, which sets speed, health and score from the same wave. The coroutines need a
 * MonoBehaviour to run them, since this class is not one.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MeteorsManager
{
	/// <summary>
	/// Set only by the parameterless constructor; the three-count constructor leaves it unchanged.
	/// </summary>
	public static MeteorsManager Instance;
	public int TotalMeteoriteLarge;
	public int TotalMeteoriteMedium;
	public int TotalMeteoriteSmall;
	public List<MeteorsController> ListMeteorite;


	public MeteorsManager ()
	{
		Instance = this;
		TotalMeteoriteLarge = 0;
		TotalMeteoriteMedium = 0;
		TotalMeteoriteSmall = 0;
		ListMeteorite = new List<MeteorsController> ();
		ListMeteorite.Clear ();
	}

	public MeteorsManager (int _totalLarge, int _totalMedi, int _totalSmall)
	{
		TotalMeteoriteLarge = _totalLarge;
		TotalMeteoriteMedium = _totalMedi;
		TotalMeteoriteSmall = _totalSmall;
		ListMeteorite = new List<MeteorsController> ();
		ListMeteorite.Clear ();
	}

	public IEnumerator SpawnMeteoriCenter (WaveTrapInfos _wave)
	{
		// Clearing first means only this wave's meteors take part in the draw.
		ListMeteorite.Clear ();

		yield return new WaitForSeconds (_wave.Meteors.TimeWait);

		for (int j = 0; j < _wave.Meteors.TotalMeteorLarge; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [0]);
		}
		for (int j = 0; j < _wave.Meteors.TotalMeteorMedium; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [1]);
		}
		for (int j = 0; j < _wave.Meteors.TotalMeteorSmall; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [2]);
		}
		
		// ListIndex records list positions already spawned. ListPos starts with a dummy origin so
		// that ListPos[i] is always the previous spawn position, or the origin for the first
		// meteor.
		List<int> ListIndex = new List<int> ();
		ListIndex.Clear ();
		List<Vector3> ListPos = new List<Vector3> ();
		ListPos.Clear ();
		ListPos.Add (Vector3.zero);
		for (int i = 0; i < ListMeteorite.Count; i++) {
			if (ListIndex.Count == ListMeteorite.Count) {
				continue;
			}
			// A repeated index undoes the loop's i++ through i-- and draws again on the next pass.
			// The loop therefore spawns exactly ListMeteorite.Count meteors, each slot once.
			int j = UnityEngine.Random.Range (0, ListMeteorite.Count);
			if (ListIndex.Contains (j)) {
				j = UnityEngine.Random.Range (0, ListMeteorite.Count);
				i--;
				continue;
			} else {
				ListIndex.Add (j);
				while (true) {
					// Redraws until x is at least 1.5 from the previous meteor's x. A 7-wide range
					// with a 3-wide excluded band always leaves a valid x. Example: with a
					// previous x of 1.0, 0.2 is rejected and −0.8 is accepted.
					float x = UnityEngine.Random.Range (-3.5f, 3.5f);
					if (Mathf.Abs (x - ListPos [i].x) < 1.5f) {
						x = UnityEngine.Random.Range (-3.5f, 3.5f);
						continue;
					}
					
					Vector3 PosSpawn = new Vector3 (x, 8f, 0);
					ListPos.Add (PosSpawn);
					CreateMeteori (_wave, ListMeteorite [j].gameObject, PosSpawn, 0);
					break;
				}							
				// The delay follows each successful spawn only, so rejected draws cost no time.
				yield return new WaitForSeconds (_wave.Meteors.TimeSpawn);		
			}

		}
   }
		

	/// <summary>
	/// Unlike the centre pattern, this one does not clear ListMeteorite, so any entries already in
	/// it join the draw alongside this wave's.
	/// </summary>
	public IEnumerator SpawnMeteoriLeft (WaveTrapInfos _wave)
	{
		yield return new WaitForSeconds (_wave.Meteors.TimeWait);

		for (int j = 0; j < _wave.Meteors.TotalMeteorLarge; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [0]);
		}
		for (int j = 0; j < _wave.Meteors.TotalMeteorMedium; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [1]);
		}
		for (int j = 0; j < _wave.Meteors.TotalMeteorSmall; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [2]);
		}

		List<int> ListIndex = new List<int> ();

		List<Vector3> ListPos = new List<Vector3> ();
		ListPos.Add (Vector3.zero);
		for (int i = 0; i < ListMeteorite.Count; i++) {
			if (ListIndex.Count == ListMeteorite.Count) {
				continue;
			}
			int j = UnityEngine.Random.Range (0, ListMeteorite.Count);
			if (ListIndex.Contains (j)) {
				j = UnityEngine.Random.Range (0, ListMeteorite.Count);
				i--;
				continue;
			} else {
				ListIndex.Add (j);
				while (true) {
					// Range(-4f, -4f) always returns −4, so every meteor enters on the same left
					// column and only y varies.
					float x = UnityEngine.Random.Range (-4f, -4f);
					float y = UnityEngine.Random.Range (-2.5f, 13.5f);
					// y must differ from the previous meteor's y by at least 3.5. The first meteor
					// is compared with the origin, so it lands at y 3.5 or higher.
					if (Mathf.Abs (y - ListPos [i].y) < 3.5f) {
						y = UnityEngine.Random.Range (-2.5f, 13.5f);
						continue;
					}
							
					Vector3 PosSpawn = new Vector3 (x, y, 0);
					ListPos.Add (PosSpawn);
					// The 45° angle goes to MeteorsController.Angle; the right-side pattern uses
					// −45°.
					CreateMeteori (_wave, ListMeteorite [j].gameObject, PosSpawn, 45f);
					break;
				}							
				yield return new WaitForSeconds (_wave.Meteors.TimeSpawn);		
			}
					
		}
	}

	public IEnumerator SpawnMeteoriRight (WaveTrapInfos _wave)
	{
		yield return new WaitForSeconds (_wave.Meteors.TimeWait);

		for (int j = 0; j < _wave.Meteors.TotalMeteorLarge; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [0]);
		}
		for (int j = 0; j < _wave.Meteors.TotalMeteorMedium; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [1]);
		}
		for (int j = 0; j < _wave.Meteors.TotalMeteorSmall; j++) {
			ListMeteorite.Add (TrapManager.Instance.MeteorsPrefabs [2]);
		}
		
		List<int> ListIndex = new List<int> ();
		List<Vector3> ListPos = new List<Vector3> ();
		ListPos.Add (Vector3.zero); 
		for (int i = 0; i < ListMeteorite.Count; i++) {
			if (ListIndex.Count == ListMeteorite.Count) {
				continue;
			}
			int j = UnityEngine.Random.Range (0, ListMeteorite.Count);
			if (ListIndex.Contains (j)) {
				j = UnityEngine.Random.Range (0, ListMeteorite.Count);
				i--;
				continue;
			} else {
				ListIndex.Add (j);
				while (true) {
					// Mirrors the left pattern: x is fixed at 4, and y is drawn from −3.5 to 13.5
					// and kept 3.5 away from the previous y.
					float x = UnityEngine.Random.Range (4f, 4f);
					float y = UnityEngine.Random.Range (-3.5f, 13.5f);
					if (Mathf.Abs (y - ListPos [i].y) < 3.5f) {
						y = UnityEngine.Random.Range (-3.5f, 13.5f);
						continue;
					}
						
					Vector3 PosSpawn = new Vector3 (x, y, 0);
					ListPos.Add (PosSpawn);
					CreateMeteori (_wave, ListMeteorite [j].gameObject, PosSpawn, -45f);
					break;
				}							
				yield return new WaitForSeconds (_wave.Meteors.TimeSpawn);		
			}
				
		}		
	}

	/// <summary>
	/// Health and score are chosen by the spawned meteor's own IDMeteor, so ListHealths and
	/// ListScores need entries 0–2. An ID outside 0–2 keeps whatever MaxHealth and Score the pooled
	/// object already had before ResetHealth runs.
	/// </summary>
	void CreateMeteori (WaveTrapInfos _wave, GameObject _meteor, Vector3 _pos, float _angle)
	{
		Transform tf = PoolManagerController.Enemy.Spawn (_meteor, _pos, Quaternion.identity);
		MeteorsController meteor = tf.GetComponent<MeteorsController> ();

		meteor.Speed = _wave.Meteors.Speed;
		meteor.Angle = _angle;
		HealthController h = tf.GetComponent<HealthController> ();
		if (meteor.IDMeteor == 0) {
			h.MaxHealth = _wave.Meteors.Healths.ListHealths [0];
			meteor.Score = _wave.Meteors.Healths.ListScores [0];
		} else if (meteor.IDMeteor == 1) {
			h.MaxHealth = _wave.Meteors.Healths.ListHealths [1];
			meteor.Score = _wave.Meteors.Healths.ListScores [1];
		} else if (meteor.IDMeteor == 2) {
			h.MaxHealth = _wave.Meteors.Healths.ListHealths [2];
			meteor.Score = _wave.Meteors.Healths.ListScores [2];
		}
		h.ResetHealth ();
	}
}
