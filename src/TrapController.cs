/*
 * Starts a trap wave by spawning every missile, bomb and laser from the enemy pool and starting
 * each with its configured timing. It returns how many hazards the wave contains; meteors are
 * counted in that total but are not spawned here.
 */
using UnityEngine;


public class TrapController
{
	public TrapController ()
	{
		
	}

	public int SpawnTrap (WaveTrapInfos wave)
	{
		int totalMeteo = wave.Meteors.TotalMeteorLarge + wave.Meteors.TotalMeteorMedium + wave.Meteors.TotalMeteorSmall;
		// Example: 2 missiles, 1 bomb, 1 laser and meteors 1 + 2 + 3 give 4 + 6 = 10.
		int total = wave.Missiles.Count + wave.Boombs.Count + wave.Lasers.Count + totalMeteo;

		for (int i = 0; i < wave.Missiles.Count; i++) {
			// Missiles start at y 0; RocketController places its own warning and rocket sprite at
			// fixed heights.
			RocketController rocket = PoolManagerController.Enemy.Spawn (TrapManager.Instance.MissilesPrefabs.gameObject, new Vector3 (wave.Missiles [i].PositionX, 0f, 0), Quaternion.identity).GetComponent<RocketController> ();
			rocket.StartAttack (wave.Missiles [i].Time, wave.Missiles [i].Speed);		
		}

		for (int i = 0; i < wave.Boombs.Count; i++) {
			BoombController bomb = PoolManagerController.Enemy.Spawn (TrapManager.Instance.BombPrefabs.gameObject, new Vector3 (wave.Boombs [i].PositionX, 8f, 0), Quaternion.identity).GetComponent<BoombController> ();
			bomb.StartMove (wave.Boombs [i].Time, wave.Boombs [i].Speed);
		}

		for (int i = 0; i < wave.Lasers.Count; i++) {
			// Every laser spawns at (0, 8, 0); each beam's x is passed separately to StartMove1
			// and StartMove2.
			LaserController laser = PoolManagerController.Enemy.Spawn (TrapManager.Instance.LaserPrefabs.gameObject, Vector3.up * 8, Quaternion.identity).GetComponent<LaserController> ();
			laser.SetTimeLifeLaserOn (wave.Lasers [i].TimeLimitOn);
			laser.SetTimeLifeLaserOff (wave.Lasers [i].TimeLimitOff);
			laser.StartMove1 (wave.Lasers [i].Time1, wave.Lasers [i].PositionX1, wave.Lasers [i].Speed1);
			laser.StartMove2 (wave.Lasers [i].Time2, wave.Lasers [i].PositionX2, wave.Lasers [i].Speed2);
		}
			return total;
	}
			
}
