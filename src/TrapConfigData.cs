/*
 * Inspector-authored asset for one trap wave: a meteor group plus lists of missiles, bombs and
 * lasers. Each carries position, delay and speed settings that TrapController and MeteorsManager
 * read when the wave runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu (menuName = "GameData/Trap wave Config", fileName = "Trap wave Config", order = 4)]
public class TrapConfigData : ScriptableObject
{
	public WaveTrapInfos Waves;
}

[Serializable]
public class WaveTrapInfos
{
	[Tooltip ("Sau khoảng thời gian này thì wave sẽ bắt đầu")]
	public float TimeStartWave;
	public Meteors Meteors;
	public List<Missiles> Missiles = new List<Missiles> ();
	public List<Boomb> Boombs = new List<Boomb>();
	public List<Lasers> Lasers = new List<Lasers>();
}

/// <summary>
/// TrapController spawns each missile at (PositionX, 0). It passes Time as the delay before the
/// warning, and Speed as units per second for the drop from y 8 to −8.
/// </summary>
[Serializable]
public class Missiles
{
	[Tooltip ("Vị trí sinh ra theo trục X từ (-4 -> 4)")]
	public float PositionX;
	[Tooltip ("Sau khoảng thời gian này thì object sẽ xuất hiện")]
	public float Time;
	[Tooltip ("Tốc độ di chuyển từ trên xuống")]
	public float Speed;

}

/// <summary>
/// Each bomb is spawned at (PositionX, 8), and its Time and Speed go to BoombController.StartMove.
/// </summary>
[Serializable]
public class Boomb
{
	[Tooltip ("Vị trí sinh ra theo trục X từ (-4 -> 4)")]
	public float PositionX;
	[Tooltip ("Sau khoảng thời gian này thì object sẽ xuất hiện")]
	public float Time;
	[Tooltip ("Tốc độ di chuyển từ trên xuống")]
	public float Speed;
}

/// <summary>
/// The counts fill MeteorsPrefabs slots 0, 1 and 2. TimeWait delays the first meteor, TimeSpawn
/// separates later ones, and Speed is copied to every meteor.
/// </summary>
[Serializable]
public class Meteors
{
	[Tooltip ("Kiểu rơi (trái, phải, từ trên xuống)")]
	public TypeMeteors Type;
	public int TotalMeteorLarge;
	public int TotalMeteorMedium;
	public int TotalMeteorSmall;
	[Tooltip ("Tốc độ rơi của thiên thạch")]
	public float Speed;
	[Tooltip ("Delay 1 khoảng thời gian rồi bắt đầu sinh ra thiên thạch")]
	public float TimeWait;
	[Tooltip ("Khoảng thời gian sinh thiên thạch tiếp theo")]
	public float TimeSpawn;
	[Tooltip ("Health của thiên thạch")]
	public HealthMeteors Healths;
}

/// <summary>
/// TimeLimitOn and TimeLimitOff are set on the LaserController first; StartMove1 and StartMove2
/// then receive each beam's delay, x position and speed.
/// </summary>
[Serializable]
public class Lasers
{
	[Tooltip ("Vị trí của Laser1")]
	public float PositionX1;
	[Tooltip ("Vị trí của Laser2")]
	public float PositionX2;
	[Tooltip ("Tốc độ di chuyển của Laser 1")]
	public float Speed1;
	[Tooltip ("Tốc độ di chuyển của Laser 2")]
	public float Speed2;
	[Tooltip ("Sau khoảng thời gian này laser 1 bắt đầu di chuyển")]
	public float Time1;
	[Tooltip ("Sau khoảng thời gian này laser 2 di chuyển")]
	public float Time2;
	[Tooltip ("Thời gian sống của Laser")]
	public float TimeLimitOn;
	[Tooltip ("Sau khoảng thời gian này laser sẽ bật lên")]
	public float TimeLimitOff;
}

/// <summary>
/// Indexed by a meteor's IDMeteor, so both lists need at least three entries to cover IDs 0–2.
/// </summary>
[Serializable]
public class HealthMeteors
{
	public List<int> ListHealths = new List<int> ();
	public List<int> ListScores = new List<int> ();
	 
}
