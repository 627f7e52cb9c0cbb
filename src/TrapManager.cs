/*
 * Scene singleton, assigned in Awake, that holds the prefabs the trap and spawn code take from the
 * pools; MeteorsPrefabs slots 0, 1 and 2 are the large, medium and small meteors.
 */
using UnityEngine;

public class TrapManager : MonoBehaviour
{
	public static TrapManager Instance;
	[Tooltip ("Ten lua")]
	public RocketController MissilesPrefabs;
	[Tooltip ("Boom")]
	public BoombController BombPrefabs;
	[Tooltip ("Laser")]
	public LaserController LaserPrefabs;
	[Tooltip ("Thien thach")]
	public MeteorsController[] MeteorsPrefabs;
	public SpawnTrap SpawnTrapPre;

	public void Awake ()
	{
		Instance = this;
	}
}
