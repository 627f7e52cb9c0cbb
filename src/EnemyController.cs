/*
 * Spawns enemy waves from a grid description, moves each enemy along a computed or authored path
 * into its formation slot, and runs attack loops for each enemy type. Each spawner walks
 * WaveEnemyInfos.Row. A nonzero cell value is a 1-based enemy type that selects the prefab, score
 * and health. The spawner takes an instance from PoolManagerController.Enemy, adds it to the
 * caller's _list and to the typed list for its type, and records its slot. Coin drops are drawn
 * before spawning by RandomListItemCoinNew, and power and super drops are assigned afterwards by
 * RandomItemPower and then RandomItemSuper. Each spawner ends with a wait and then raises
 * StartAttack with the wave and this controller; the EnemyNAttack coroutines each take a wave and
 * one typed list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A plain class rather than a MonoBehaviour, so none of its IEnumerator methods run on their own;
/// each one has to be started with StartCoroutine on some MonoBehaviour.
/// </summary>
public class EnemyController
{
    /// <summary>
    /// Typed lists, one per enemy type id 1 to 7 and 10, filled by AddListEnemySpecific. Each
    /// EnemyNAttack coroutine reads one of these lists live to pick its attacker, and
    /// ListCurrentCount is a way to drop entries from one by name.
    /// </summary>
    public List<GameObject> ListEnemy1;
    public List<GameObject> ListEnemy2;
    public List<GameObject> ListEnemy3;
    public List<GameObject> ListEnemy4;
    public List<GameObject> ListEnemy5;
    public List<GameObject> ListEnemy6;
    public List<GameObject> ListEnemy7;
    public List<GameObject> ListEnemy10;
    public List<GameObject> ListAllEnemy;
    /// <summary>
    /// Formation slots in spawn order. Most spawners append one entry per enemy and read it back as
    /// ListPosition[idPosidtion - 1]. Because id restarts at 1 in every spawner, that index points
    /// at the right entry only while the list was empty when the spawner started.
    /// </summary>
    public List<Vector3> ListPosition;
    /// <summary>
    /// Raised at the end of every wave spawner, after the items are assigned and a final wait, with
    /// the wave and this controller; when no handler is attached nothing happens.
    /// </summary>
    public Action<WaveEnemyInfos, EnemyController> StartAttack;
    
    /// <summary>
    /// Parent for every spawned enemy. It is looked up once, in the constructor, by the tag
    /// EnemyManager, so a tagged object must exist when the controller is created. Otherwise this
    /// field is null and the SetParent calls in the spawners throw.
    /// </summary>
    private GameObject EnemyParent;
    /// <summary>
    /// Grid width in columns, used by GridToVector and GridToVector2 to centre column numbers on x
    /// = 0, and by MovePath2 and MoveDontSort to decide which half a column is in; static, so every
    /// controller shares it.
    /// </summary>
    private static int width;
    /// <summary>
    /// Scale from grid units to world units, shared by all instances; GridToVector and
    /// GridToVector2 fall back to it when their dis argument is -1, and MovePath2 passes it
    /// directly.
    /// </summary>
    internal static float distance = 1f;

    /// <summary>
    /// Gives every list an empty instance and finds the parent object. The spawners in this class
    /// then append to these lists without null checks.
    /// </summary>
    public EnemyController()
    {
        ListEnemy1 = new List<GameObject>();
        ListEnemy2 = new List<GameObject>();
        ListEnemy3 = new List<GameObject>();
        ListEnemy4 = new List<GameObject>();
        ListEnemy5 = new List<GameObject>();
        ListEnemy6 = new List<GameObject>();
        ListEnemy7 = new List<GameObject>();
        ListEnemy10 = new List<GameObject>();
        ListAllEnemy = new List<GameObject>();
        ListPosition = new List<Vector3>();
        EnemyParent = GameObject.FindGameObjectWithTag("EnemyManager");
    }

    /// <summary>
    /// Removes every entry whose GameObject name equals objName and returns the same list instance,
    /// so the caller's own reference shows the change too. Walking from the last index down keeps
    /// the not-yet-visited indices stable as entries are removed; walking forward would skip the
    /// element that slides into a removed slot. An empty list, or one with no match, comes back
    /// unchanged.
    /// </summary>
    public List<GameObject> ListCurrentCount(string objName, List<GameObject> _list)
    {
        for (int i = _list.Count - 1; i >= 0; i--)
        {
            if (_list[i].gameObject.name == objName)
            {
                _list.Remove(_list[i]);
            }
        }
        return _list;
    }
    /// <summary>
    /// Attack loop for type 2 enemies: every FireRate[1] seconds it picks one enemy at random from
    /// _listEnemy and tells it to attack. The list is read live on every round, so entries removed
    /// elsewhere drop out of the draw, and the coroutine ends when the list is found empty at the
    /// top of a round. A pick that is inactive in the hierarchy or still has isRunning set is
    /// skipped for that round without a second draw, so fewer attacks happen as more of the list is
    /// unavailable.
    /// </summary>
    public IEnumerator Enemy2Attack(WaveEnemyInfos waveEnemies, List<GameObject> _listEnemy)
    {
        // An empty list ends the coroutine before any wait.
        if (_listEnemy.Count <= 0) yield break;     
        while (true)
        {
            if (_listEnemy.Count > 0)
            {
                // The wait comes before the pick, so the first attack happens one full interval
                // after the coroutine starts. FireRate is indexed by type minus one: type 2 reads
                // entry 1.
                yield return new WaitForSeconds(waveEnemies.FireRate.FireRate[1]);
                // The int overload of Random.Range excludes its upper bound, so the index runs
                // from 0 to Count - 1. Count is read after the wait, so removals during the wait
                // are taken into account.
                int indexEnemyAttack = Random.Range(0, _listEnemy.Count);
                E2 _enemyScript = _listEnemy[indexEnemyAttack].GetComponent<E2>();
                // Every spawner sets isRunning to true on each new enemy, so an enemy cannot be
                // chosen to attack until something clears that flag.
                if (_enemyScript.gameObject.activeInHierarchy && !_enemyScript.isRunning) _enemyScript.Attack();
            }
            else yield break;
        }
    }
    /// <summary>
    /// Same loop as Enemy2Attack for type 3 enemies, paced by FireRate[2] and calling E3.Attack.
    /// </summary>
    public IEnumerator Enemy3Attack(WaveEnemyInfos waveEnemies, List<GameObject> _listEnemy)
    {
        if (_listEnemy.Count <= 0) yield break;     
        while (true)
        {
            if (_listEnemy.Count > 0)
            {
                yield return new WaitForSeconds(waveEnemies.FireRate.FireRate[2]);
                int indexEnemyAttack = UnityEngine.Random.Range(0, _listEnemy.Count);
                E3 _enemyScript = _listEnemy[indexEnemyAttack].GetComponent<E3>();
                if (_enemyScript.gameObject.activeInHierarchy && !_enemyScript.isRunning)  _enemyScript.Attack(); 
            }
            else yield break;
        }
    }
    /// <summary>
    /// Same loop for type 4 enemies, paced by FireRate[3] and calling E4.Attack.
    /// </summary>
    public IEnumerator Enemy4Attack(WaveEnemyInfos waveEnemies, List<GameObject> _listEnemy)
    {
        if (_listEnemy.Count <= 0) yield break;     
        while (true)
        {
            if (_listEnemy.Count > 0)
            {
                yield return new WaitForSeconds(waveEnemies.FireRate.FireRate[3]);
                int indexEnemyAttack = UnityEngine.Random.Range(0, _listEnemy.Count);
                E4 _enemyScript = _listEnemy[indexEnemyAttack].GetComponent<E4>();
                if (_enemyScript.gameObject.activeInHierarchy && !_enemyScript.isRunning)  _enemyScript.Attack(); 
            }
            else yield break;
        }
    }
    /// <summary>
    /// Same loop for type 5 enemies, paced by FireRate[4] and calling E5.Attack.
    /// </summary>
    public IEnumerator Enemy5Attack(WaveEnemyInfos waveEnemies, List<GameObject> _listEnemy)
    {
        if (_listEnemy.Count <= 0) yield break;     
        while (true)
        {
            if (_listEnemy.Count > 0)
            {
                yield return new WaitForSeconds(waveEnemies.FireRate.FireRate[4]);
                int indexEnemyAttack = UnityEngine.Random.Range(0, _listEnemy.Count);
                E5 _enemyScript = _listEnemy[indexEnemyAttack].GetComponent<E5>();
                if (_enemyScript.gameObject.activeInHierarchy && !_enemyScript.isRunning)  _enemyScript.Attack();
            }
            else yield break;
        }
    }
    /// <summary>
    /// Same loop for type 6 enemies, paced by FireRate[5] and calling E6.Attack.
    /// </summary>
    public IEnumerator Enemy6Attack(WaveEnemyInfos waveEnemies, List<GameObject> _listEnemy)
    {
        if (_listEnemy.Count <= 0) yield break;     
        while (true)
        {
            if (_listEnemy.Count > 0)
            {
                yield return new WaitForSeconds(waveEnemies.FireRate.FireRate[5]);
                int indexEnemyAttack = UnityEngine.Random.Range(0, _listEnemy.Count);
                E6 _enemyScript = _listEnemy[indexEnemyAttack].GetComponent<E6>();
                if (_enemyScript.gameObject.activeInHierarchy && !_enemyScript.isRunning)  _enemyScript.Attack();
            }
            else yield break;
        }
    }
    /// <summary>
    /// Same loop for type 10 enemies, paced by FireRate[9], following the type-minus-one indexing.
    /// </summary>
    public IEnumerator Enemy10Attack(WaveEnemyInfos waveEnemies, List<GameObject> _listEnemy)
    {
        if (_listEnemy.Count <= 0) yield break;     
        while (true)
        {
            if (_listEnemy.Count > 0)
            {
                yield return new WaitForSeconds(waveEnemies.FireRate.FireRate[9]);
                int indexEnemyAttack = UnityEngine.Random.Range(0, _listEnemy.Count);
                E10 _enemyScript = _listEnemy[indexEnemyAttack].GetComponent<E10>();
                // Type 10 adds one more condition: an enemy with isExplosive set is also passed
                // over for this round.
                if (_enemyScript.gameObject.activeInHierarchy && !_enemyScript.isRunning && !_enemyScript.isExplosive)  _enemyScript.Attack();
            }
            else yield break;
        }
    }
    /// <summary>
    /// Spawns the wave in row-major order at (0, 7) and sends each enemy into its slot along a
    /// four-point MovePath0 route that starts at (0, 4). The enemies alternate sides: arrow flips
    /// before each use, so the first enemy gets -1, the second +1, and so on, and MovePath0 mirrors
    /// the path's turning column with it. Each enemy's start value grows by DelaySpawn over the one
    /// before. When the grid is done it assigns power and super drops, waits WFSENEMYATTACK3 and
    /// raises StartAttack.
    /// </summary>
    public IEnumerator ShapeMove1(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        // Grows by DelaySpawn for each enemy, so the k-th enemy receives k × DelaySpawn; with
        // DelaySpawn 0.2 the third enemy receives 0.6.
        float _timeSpawn = 0;
        int arrow = 1;
        // _total counts down from TotalEnemyOfWave as enemies spawn. listIdCoin holds
        // TotalEnemyHaveCoin distinct values from 0 to TotalEnemyOfWave - 1, and an enemy carries
        // a coin when its countdown value is in that set.
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                // A cell value of 0 is an empty slot: it creates no enemy, no id and no slot
                // entry. Its column index still advances, so a gap keeps the later enemies in
                // their own columns.
                if (_coll.Coll[i] != 0)
                {
                    // Incremented before use, so ids are 1-based and equal the number of slot
                    // entries this call has added.
                    id++;
                    // The cell value is a 1-based type. It selects listEnemy[value - 1] here and
                    // the matching Scores and Healths entries below, so all three collections must
                    // cover every value used in the grid.
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, Vector3.up * 7, Quaternion.identity);
                    // _list belongs to the caller and is only appended to. At the end it is the
                    // pool that RandomItemPower and RandomItemSuper draw from.
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    // Set to None first, so only this wave's coin draw decides the drop.
                    enemy.coinDrop = TypeCoin.None;
                    // Decremented before the comparison, so the first enemy is matched against
                    // TotalEnemyOfWave - 1 and the last against 0. Example: with 5 enemies and
                    // listIdCoin {1, 3}, the 2nd enemy (_total 3) and the 4th (_total 1) get
                    // Coin5. Each drawn value maps to exactly one enemy when TotalEnemyOfWave
                    // equals the number of nonzero cells.
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    // Adds the enemy to its typed list. Enemies whose type has no typed list still
                    // move and can still carry items.
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    // Slot layout: the column times EnemyHorDistance, shifted left by 3, and rows
                    // stepping down from TopDistance. With EnemyHorDistance 1, EnemyVerDistance
                    // 0.8 and TopDistance 4, row 1 column 2 lands at (-1, 3.2).
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    // Flipped before the path is built, so the very first enemy uses arrow -1.
                    if (arrow == 1) arrow = -1;
                    else if (arrow ==-1) arrow = 1;

                    // Reads back the slot just added. For arrow -1 and slot (-1, 3.2), MovePath0
                    // gives (0, 4), (-3, 4), (-3, 3.2), (-1, 3.2).
                    Vector3[] path = MovePath0((new Vector3(0,4)), _wave, ListPosition[enemy.idPosidtion - 1], arrow);
                    enemy.EnemyMoveShape(path, _wave, _timeSpawn);
                }
            }
        }
        // Power drops are assigned before super drops. RandomItemSuper takes only enemies whose
        // itemDrop is still None, so no enemy gets both.
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        // All enemies were spawned in the same frame, so this wait is the only delay between the
        // spawn calls and StartAttack.
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;
        if (StartAttack != null) StartAttack(_wave, this);
    }

    /// <summary>
    /// Same as ShapeMove1, except the route starts at (0, 0): its first leg runs sideways from the
    /// centre to x = 3 × arrow at height 0, then turns toward the slot's row.
    /// </summary>
    public IEnumerator ShapeMove2(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        float _timeSpawn = 0;
        int arrow = 1;
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);


        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, Vector3.up * 7, Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    if (arrow == 1) arrow = -1;
                    else if (arrow ==-1) arrow = 1;
                    Vector3[] path = MovePath0((new Vector3(0,0)), _wave, ListPosition[enemy.idPosidtion - 1], arrow);
                    
                    enemy.EnemyMoveShape(path, _wave, _timeSpawn);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;
        if (StartAttack != null) StartAttack(_wave, this);
    }

    /// <summary>
    /// Same as ShapeMove1 with the route starting at (-4, 0).
    /// </summary>
    public IEnumerator ShapeMove3(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        float _timeSpawn = 0;
        int arrow = 1;
        
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, Vector3.up * 7, Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    if (arrow == 1) arrow = -1;
                    else if (arrow ==-1) arrow = 1;
                    // MovePath0 multiplies the start x by arrow. With arrow -1 the route becomes
                    // (4, 0), then (-3, 0), then turns to the slot's row; with arrow +1 it starts
                    // at (-4, 0) and turns at x = 3.
                    Vector3[] path = MovePath0((new Vector3(-4,0)), _wave, ListPosition[enemy.idPosidtion - 1], arrow);
                    enemy.EnemyMoveShape(path, _wave, _timeSpawn);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;
        if (StartAttack != null) StartAttack(_wave, this);
    }

    /// <summary>
    /// Same flow as ShapeMove1, but each enemy spawns above its own column at (i - 3, 7), and its
    /// route starts level with that column at height -2.
    /// </summary>
    public IEnumerator ShapeMove4(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        float _timeSpawn = 0;
        int arrow = 1;
        
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, new Vector3(i - 3, 7), Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    if (arrow == 1) arrow = -1;
                    else if (arrow ==-1) arrow = 1;
                    // The start follows the column and is mirrored by arrow. Column 5 with arrow
                    // -1 gives start (-2, -2), then a turn at (-3, -2) before the vertical leg.
                    Vector3[] path = MovePath0((new Vector3(i-3,-2)), _wave, ListPosition[enemy.idPosidtion - 1], arrow);
                    enemy.EnemyMoveShape(path, _wave, _timeSpawn);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;
        if (StartAttack != null) StartAttack(_wave, this);
    }

    /// <summary>
    /// Uses MovePath1 from (0, 0) and moves the enemy with EnemyMoveShape2. arrow is never flipped
    /// here, so it stays 1 and MovePath1 leaves the start as it is; every enemy curves out from the
    /// centre to its own slot.
    /// </summary>
    public IEnumerator ShapeMove5(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        float _timeSpawn = 0;
        int arrow = 1;
        
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, Vector3.up * 7, Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    // Example: slot (-1, 3.2) gives tenths x -0.1 and y 0.32, and the points (0,
                    // 0), (-0.2, -0.96), (-0.5, 0), (-0.7, 0.32), (-0.9, 1.28), (-0.95, 1.92),
                    // (-1, 3.2).
                    Vector3[] path = MovePath1((new Vector3(0,0)), ListPosition[enemy.idPosidtion - 1], arrow);
                    
                    enemy.EnemyMoveShape2(path, _wave, _timeSpawn);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;
        if (StartAttack != null) StartAttack(_wave, this);
        
    }

    /// <summary>
    /// Uses MovePath2 with the start at the origin, so MovePath2's mirroring changes nothing. The
    /// slot coordinates are cast to int and MovePath2 rebuilds the end point through GridToVector,
    /// so the path ends at that grid position rather than at the stored ListPosition value.
    /// </summary>
    public IEnumerator ShapeMove6(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        int id = 0;
        Vector3 Position=Vector3.zero;
        float _timeSpawn = 0;
        int arrow = 1;
        
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, Vector3.up * 7, Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    // The (int) cast truncates toward zero: a slot at (-1.5, 3.2) becomes dx -1,
                    // dy 3.
                    Vector3[] path = MovePath2((int)ListPosition[enemy.idPosidtion - 1].x, (int)ListPosition[enemy.idPosidtion - 1].y, new Vector3(0, 0, 0));
                    
                    enemy.EnemyMoveShape2(path, _wave, _timeSpawn);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;
        if (StartAttack != null) StartAttack(_wave, this);
    }

    /// <summary>
    /// Like ShapeMove6, but the start is (-4 × arrow, 0). Because arrow begins at -1, the first
    /// enemy starts at (4, 0), the next at (-4, 0), and so on.
    /// </summary>
    public IEnumerator ShapeMove7(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        float _timeSpawn = 0;
        int arrow = 1;
        
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, (Vector3.up * 7), Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    if (arrow == 1) arrow = -1;
                    else if (arrow ==-1) arrow = 1;
                    // MovePath2 negates this start x once more when dx is at least width / 2, so
                    // the side an enemy enters from depends on both its order and its column.
                    Vector3[] path = MovePath2((int)ListPosition[enemy.idPosidtion - 1].x, (int)ListPosition[enemy.idPosidtion - 1].y, new Vector3(-4*arrow, 0, 0));
                    enemy.EnemyMoveShape2(path, _wave, _timeSpawn);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;

        if (StartAttack != null) StartAttack(_wave, this);
    }

    /// <summary>
    /// Like ShapeMove6, but every path starts at (0, 2) above the centre; with a start x of 0, the
    /// mirroring in MovePath2 has no effect.
    /// </summary>
    public IEnumerator ShapeMove8(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        float _timeSpawn = 0;
        int arrow = 1;
        
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, Vector3.up * 7, Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    if (arrow == 1) arrow = -1;
                    else if (arrow ==-1) arrow = 1;
                    Vector3[] path = MovePath2((int)ListPosition[enemy.idPosidtion - 1].x, (int)ListPosition[enemy.idPosidtion - 1].y, new Vector3(0, 2, 0));
                    enemy.EnemyMoveShape2(path, _wave, _timeSpawn);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;
        if (StartAttack != null) StartAttack(_wave, this);
    }

    /// <summary>
    /// Uses MoveDontSort: each enemy gets a two-point path that slides in horizontally at its row's
    /// height from beyond the left or right edge of the grid, depending on which half its column is
    /// in.
    /// </summary>
    public IEnumerator ShapeMove9(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        float _timeSpawn = 0;
        int arrow = 1;
       
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject, (Vector3.up * 7), Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    _timeSpawn += _wave.DelaySpawn;
                    if (arrow == 1) arrow = -1;
                    else if (arrow ==-1) arrow = 1;
                    // Like MovePath2, this takes the slot coordinates truncated to int.
                    Vector3[] path = MoveDontSort((int)ListPosition[enemy.idPosidtion - 1].x, (int)ListPosition[enemy.idPosidtion - 1].y);
                    enemy.EnemyMoveShape2(path, _wave, _timeSpawn);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;

        if (StartAttack != null) StartAttack(_wave, this);
    }
    /// <summary>
    /// Spawns the whole grid in one frame, each enemy above its column at (i - 3, 8), and sends
    /// each one straight to its slot with MovePositionTarget and the value 4. There is no per-enemy
    /// stagger, so WFSENEMYATTACK3 is the only delay before StartAttack.
    /// </summary>
    public IEnumerator SpawnAllEnemy(WaveEnemyInfos _wave, List<GameObject> _list, PathController Path)
    {
        Vector3 Position = Vector3.zero;
        int id = 0;
        int arrow = 1;
       
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject,new Vector3(i - 3, 8), Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x =   i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    
                    ListPosition.Add(Position);
                    enemy.MovePositionTarget(ListPosition[enemy.idPosidtion - 1], 4);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK3;
        if (StartAttack != null) StartAttack(_wave, this);
    }
    /// <summary>
    /// Every enemy spawns at (0, 10) and follows the authored path chosen by its row's
    /// IndexPathRow, with the path's last leg ending in the enemy's slot. The DelaySpawn stagger
    /// builds up across the whole wave and is not reset per row. Items are assigned only after
    /// WFSRANDOMITEM, and StartAttack follows a further WFSENEMYATTACK4.
    /// </summary>
    public IEnumerator SpawnEnemyFollowRowPath(WaveEnemyInfos _wave, PathController Path, List<GameObject> _list)
    {
        Vector3 Position = Vector3.zero;
        int id = 0;
        float _timeSpawn = 0f;
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < _wave.Row.Count; j++)
        {
            RowInfos _coll = _wave.Row[j];
            for (int i = 0; i < _coll.Coll.Count; i++)
            {
                if (_coll.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_coll.Coll[i] - 1].gameObject,Vector3.up*10, Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_coll.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_coll.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _coll.Coll[i]);
                    Position.x = i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    // Looks up the path through the PathController argument. The path needs at
                    // least one point, because pos[0] is passed as the first point.
                    var pos = Path.Paths[_coll.IndexPathRow].Points;
                    _timeSpawn += _wave.DelaySpawn;
                    enemy.MoveWaitTime(pos.ToArray(), pos[0], ListPosition[enemy.idPosidtion - 1], _wave.Speed, _timeSpawn,
                        _wave.TypeRotate, 10);
                }
            }
        }
        yield return WaiForSecondManager.Instance.WFSRANDOMITEM;
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK4;
        if (StartAttack != null) StartAttack(_wave, this);
    }
    /// <summary>
    /// Spawns one row at a time: each enemy is placed by EntryStyle and sent straight to its slot
    /// with MovePositionTarget and the value 7, and the coroutine waits TimeDelaySpawnRowColl after
    /// each row. The loop names are swapped compared with the other spawners: i is the row and j
    /// the column, and the slot formula follows that.
    /// </summary>
    public IEnumerator SpawnEnemyFollowRowNormal(WaveEnemyInfos _wave, PathController Path, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int i = 0; i < _wave.Row.Count; i++)
        {
            RowInfos _rowInfo = _wave.Row[i];
            for (int j = 0; j < _rowInfo.Coll.Count; j++)
            {
                if (_rowInfo.Coll[j] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(
                        EnemyManager.Intance.listEnemy[_rowInfo.Coll[j] - 1].gameObject, Vector3.up * 10,
                        Quaternion.identity);
                    // EntryStyle.None leaves the enemy at the spawn point (0, 10); Top, Left and
                    // Right move it before it is parented and sent on.
                    SetPositionEnemyInit(a.gameObject, _wave.EntryStyle);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_rowInfo.Coll[j] - 1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_rowInfo.Coll[j] - 1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _rowInfo.Coll[j]);
                    Position.x = j * _wave.EnemyHorDistance - 3;
                    Position.y = -i * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    enemy.MovePositionTarget(ListPosition[enemy.idPosidtion - 1],7);
                }
            }
            // The wait also runs after rows with no enemies and after the last row, so spawning
            // takes Row.Count × TimeDelaySpawnRowColl before the items and the WFSENEMYATTACK4
            // wait.
            yield return new WaitForSeconds(_wave.TimeDelaySpawnRowColl);
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK4;
        if (StartAttack != null) StartAttack(_wave, this);
    }

    /// <summary>
    /// Column-major version of SpawnEnemyFollowRowPath: it walks columns 0 to 6 and, within each
    /// column, rows from top to bottom, using that column's path from IndexPathColl. The fixed
    /// bound of 7 means every row's Coll and IndexPathColl need at least seven entries, and columns
    /// past index 6 are not spawned. ids still follow spawn order, so idPosidtion still matches its
    /// ListPosition entry in column-major order.
    /// </summary>
    public IEnumerator SpawnEnemyFollowCollPath(WaveEnemyInfos _wave, PathController Path, List<GameObject> _list)
    {
        Vector3 Position = Vector3.zero;
        int id = 0;
        float _timeSpawn = 0f;
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);
        for (int j = 0; j < 7; j++)
        {
            for (int i = 0; i < _wave.Row.Count; i++)
            {
                RowInfos _rowInfo = _wave.Row[i];
                if (_rowInfo.Coll[j] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(
                        EnemyManager.Intance.listEnemy[_rowInfo.Coll[j] - 1].gameObject, Vector3.up * 10,
                        Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_rowInfo.Coll[j] - 1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_rowInfo.Coll[j] - 1];
                    _healthScript.ResetHealth();
                    AddListEnemySpecific(a.gameObject, _rowInfo.Coll[j]);
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    Position.x = j * _wave.EnemyHorDistance - 3;
                    Position.y = -i * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    // The path index comes from the column, so all enemies in one column share one
                    // path.
                    var pos = Path.Paths[_wave.IndexPathColl[j]].Points;
                    _timeSpawn += _wave.DelaySpawn;
                    enemy.MoveWaitTime(pos.ToArray(), pos[0], ListPosition[enemy.idPosidtion - 1], _wave.Speed, _timeSpawn,
                        _wave.TypeRotate, 10);
                }
            }
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK4;
        if (StartAttack != null) StartAttack(_wave, this);
    }
    /// <summary>
    /// Column-major counterpart of SpawnEnemyFollowRowNormal: enemies spawn above their column at
    /// (j - 3, 8), go straight to their slot with MovePositionTarget and the value 5, and the
    /// coroutine waits TimeDelaySpawnRowColl after each of the seven columns. The same seven-column
    /// bound as SpawnEnemyFollowCollPath applies.
    /// </summary>
    public IEnumerator SpawnEnemyFollowCollNormal(WaveEnemyInfos _wave, PathController Path, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        int id = 0;
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < 7; j++)
        {
            for (int i = 0; i < _wave.Row.Count; i++)
            {
                RowInfos _rowInfo = _wave.Row[i];
                if (_rowInfo.Coll[j] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_rowInfo.Coll[j] - 1].gameObject, new Vector3(j - 3,8),
                        Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_rowInfo.Coll[j]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_rowInfo.Coll[j]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    AddListEnemySpecific(a.gameObject, _rowInfo.Coll[j]);
                    Position.x =   j * _wave.EnemyHorDistance - 3;
                    Position.y = -i * _wave.EnemyVerDistance + _wave.TopDistance;
                    ListPosition.Add(Position);
                    enemy.MovePositionTarget(ListPosition[enemy.idPosidtion - 1],5);
                }
                
            }
            yield return new WaitForSeconds(_wave.TimeDelaySpawnRowColl);
        }
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK4;
        
        if (StartAttack != null) StartAttack(_wave, this);
    }
    
    /// <summary>
    /// After timeWait, spawns only row RowIndex, one column every 0.25 seconds, and moves each
    /// enemy along a copy of Path.Paths[IndexPath] whose last point is replaced by the enemy's
    /// slot. Unlike the wave spawners, it only spawns and moves: nothing is added to any list, and
    /// no health, score or parent is set. Here the row offset is added to TopDistance rather than
    /// subtracted.
    /// </summary>
    public IEnumerator TestPath(WaveEnemyInfos _wave, PathController Path, int RowIndex, int IndexPath, float timeWait, bool isFlip)
    {
        yield return new WaitForSeconds(timeWait);
        var columInfo = _wave.Row[RowIndex];
        for (int i = 0; i < columInfo.Coll.Count; i++)
        {
            if (columInfo.Coll[i] != 0)
            {
                Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[columInfo.Coll[i] - 1].gameObject,Vector3.up*10, Quaternion.identity);
                Enemy enemy = a.GetComponent<Enemy>();
                Vector3 Position = Vector3.zero;
                Position.x =   i * _wave.EnemyHorDistance - 3;
                Position.y =  RowIndex * _wave.EnemyVerDistance + _wave.TopDistance;
                // ToArray returns a new array of Vector3 values, so overwriting its last element
                // leaves the stored path unchanged.
                var pos = Path.Paths[IndexPath].Points.ToArray();
                pos[pos.Length - 1] = Position;
                // SetSpeedBased makes DOTween treat the 3 as a speed in units per second rather
                // than a duration, so a longer path takes longer to travel.
                if (!isFlip)
                    enemy.transform.DOLocalPath(pos, 3, PathType.CatmullRom).SetEase(Ease.Linear)
                        .SetSpeedBased();
                else
                {
                    pos = GameHelper.FlipArr(pos);
                    enemy.transform.DOLocalPath(pos, 3, PathType.CatmullRom).SetEase(Ease.Linear)
                        .SetSpeedBased();
                }
            }
            // This wait runs for every column, including empty cells, so a gap still uses up its
            // time step.
            yield return new WaitForSeconds(0.25f);
        }
    }
    
    #region Matrix 

    /// <summary>
    /// Brings the grid in from both sides in two halves. Columns 0 to 2, each scanned from the top
    /// row down, enter from POSRIGHTMATRIX. Then columns 6 down to 3, each scanned from the bottom
    /// row up, enter from POSLEFTMATRIX. Slots go into a local _listPost that starts empty, so
    /// idPosidtion - 1 indexes this call's own slots and ListPosition is not touched. Every row's
    /// Coll needs at least seven entries.
    /// </summary>
    public IEnumerator Spawn1(WaveEnemyInfos _wave, PathController Path, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        List<Vector3> _listPost = new List<Vector3>();
        int id = 0;
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < _wave.Row.Count; i++)
            {
                RowInfos _rowInfo = _wave.Row[i];
                if (_rowInfo.Coll[j] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_rowInfo.Coll[j] - 1].gameObject,Vector3Manager.Instance.POSRIGHTMATRIX, Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_rowInfo.Coll[j]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_rowInfo.Coll[j]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _rowInfo.Coll[j]);
                    Position.x = j * _wave.EnemyHorDistance - 3;
                    Position.y = -i * _wave.EnemyVerDistance + _wave.TopDistance;
                    // A local slot list, so the ids of this call line up with _listPost regardless
                    // of what ListPosition already holds.
                    _listPost.Add(Position);
                    enemy.MovePositionTarget(_listPost[enemy.idPosidtion - 1], 7);
                }
            }
        }

        // The second half runs in reverse: from the outermost column inward and from the bottom
        // row up.
        for (int j = 6; j >= 3; j--)
        {
            for (int i = _wave.Row.Count-1; i >= 0; i--)
            {
                RowInfos _rowInfo = _wave.Row[i];
                if (_rowInfo.Coll[j] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_rowInfo.Coll[j] - 1].gameObject, Vector3Manager.Instance.POSLEFTMATRIX,
                        Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_rowInfo.Coll[j]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_rowInfo.Coll[j]-1];
                    _healthScript.ResetHealth();
                    AddListEnemySpecific(a.gameObject, _rowInfo.Coll[j]);
                    Position.x = j * _wave.EnemyHorDistance - 3;
                    Position.y = -i * _wave.EnemyVerDistance + _wave.TopDistance;
                    _listPost.Add(Position);
                    enemy.MovePositionTarget(_listPost[enemy.idPosidtion - 1],7);
                }
            }
        }
        // All spawning happens in one frame; items are assigned 0.5 seconds later, and StartAttack
        // follows after a further WFSENEMYATTACK4.
        yield return new WaitForSeconds(0.5f);
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK4;
        
        if (StartAttack != null) StartAttack(_wave, this);
    }
    
    /// <summary>
    /// Splits each of the first six rows in half. The left half, columns 0 to Count / 2 - 1 taken
    /// left to right, enters from POSRIGHTMATRIX. The right half, columns Count - 1 down to Count /
    /// 2, enters from POSLEFTMATRIX. With 7 columns, Count / 2 is 3, so columns 0, 1, 2 come first
    /// and 6, 5, 4, 3 follow. The wave needs at least six rows, and rows past index 5 are not
    /// spawned.
    /// </summary>
    public IEnumerator Spawn2(WaveEnemyInfos _wave, PathController Path, List<GameObject> _list)
    {
        Vector3 Position=Vector3.zero;
        List<Vector3> _listPost = new List<Vector3>();
        int id = 0;
        int _total = _wave.TotalEnemyOfWave;
        List<int> listIdCoin = RandomListItemCoinNew(_wave.TotalEnemyHaveCoin, _total);

        for (int j = 0; j < 6; j++)
        {
            RowInfos _rowInfo = _wave.Row[j];
            // Integer division: with 7 columns this half covers indices 0 to 2.
            for (int i = 0; i < (_rowInfo.Coll.Count/2); i++)
            {
                if (_rowInfo.Coll[i] != 0)
                {
                    id++;
                    Transform a = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_rowInfo.Coll[i] - 1].gameObject,Vector3Manager.Instance.POSRIGHTMATRIX, Quaternion.identity);
                    _list.Add(a.gameObject);
                    Enemy enemy = a.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_rowInfo.Coll[i]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = a.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_rowInfo.Coll[i]-1];
                    _healthScript.ResetHealth();
                    enemy.coinDrop = TypeCoin.None;
                    _total--;
                    for (int s = 0; s < listIdCoin.Count; s++)
                    {
                        if (listIdCoin[s] == _total)
                        {
                            enemy.coinDrop = TypeCoin.Coin5;
                        }
                    }
                    
                    AddListEnemySpecific(a.gameObject, _rowInfo.Coll[i]);
                    Position.x = i * _wave.EnemyHorDistance - 3;
                    Position.y = -j * _wave.EnemyVerDistance + _wave.TopDistance;
                    _listPost.Add(Position);
                    enemy.MovePositionTarget(_listPost[enemy.idPosidtion - 1], 7);
                }
            }
        }

        for (int a =0; a < 6; a++)
        {
            RowInfos _rowInfo = _wave.Row[a];
            // Runs down to Count / 2 inclusive, so the middle column of an odd-width row belongs
            // to this second half.
            for (int j = _rowInfo.Coll.Count-1; j >=(_rowInfo.Coll.Count / 2); j--)
            {
                if (_rowInfo.Coll[j] != 0)
                {
                    id++;
                    Transform b = PoolManagerController.Enemy.Spawn(EnemyManager.Intance.listEnemy[_rowInfo.Coll[j] - 1].gameObject, Vector3Manager.Instance.POSLEFTMATRIX,
                        Quaternion.identity);
                    _list.Add(b.gameObject);
                    Enemy enemy = b.GetComponent<Enemy>();
                    enemy.idPosidtion = id;
                    enemy.transform.SetParent(EnemyParent.transform);
                    enemy.Score = _wave.Health.Scores[_rowInfo.Coll[j]-1];
                    enemy.healthEnemy.isProtected = _wave.Protected;
                    enemy.isRunning = true;
                    HealthController _healthScript = b.GetComponent<HealthController>();
                    _healthScript.MaxHealth = _wave.Health.Healths[_rowInfo.Coll[j]-1];
                    _healthScript.ResetHealth();
                    AddListEnemySpecific(b.gameObject, _rowInfo.Coll[j]);
                    Position.x = j * _wave.EnemyHorDistance - 3;
                    Position.y = -a * _wave.EnemyVerDistance + _wave.TopDistance;
                    _listPost.Add(Position);
                    enemy.MovePositionTarget(_listPost[enemy.idPosidtion - 1],7);
                }
            }
        }
        
        yield return new WaitForSeconds(0.5f);
        RandomItemPower(_wave, _list);
        RandomItemSuper(_wave, _list);
        yield return WaiForSecondManager.Instance.WFSENEMYATTACK4;
        
        if (StartAttack != null) StartAttack(_wave, this);
    }

    #endregion
    
    /// <summary>
    /// Builds a four-point route made of right angles. It starts at posStart with x mirrored by
    /// arrow, goes across to x = 3 × arrow at the start's height, then moves vertically to the
    /// slot's height, then horizontally into the slot.
    /// </summary>
    private Vector3[] MovePath0(Vector3 posStart, WaveEnemyInfos info, Vector3 posEnd, int arrow)
    {
        List<Vector3> path = new List<Vector3>();
        path.Add(new Vector3(posStart.x * arrow, posStart.y));
        path.Add(new Vector3(3 * arrow, posStart.y));
        path.Add(new Vector3(3 * arrow, posEnd.y));
        path.Add(posEnd);
        return path.ToArray();
    }
    /// <summary>
    /// Builds a seven-point curve from posStart to posEnd, where x and y are each a tenth of the
    /// offset between them. The curve dips below the start first, then climbs to the end. With
    /// Arrow -1 the start is mirrored across x = 0; posStart is a struct copy, so the caller's
    /// vector does not change.
    /// </summary>
    private Vector3[] MovePath1(Vector3 posStart, Vector3 posEnd, int Arrow)
    {
        if (Arrow == -1)
        {
            posStart[0] = -posStart[0];
        }
        List<Vector3> path = new List<Vector3>();
        float x = (posEnd.x - posStart.x) / 10;
        float y = (posEnd.y - posStart.y) / 10;
        path.Add((posStart));
        path.Add((posStart + new Vector3((2 * x), (-3 * y))));
        path.Add((posStart + new Vector3(5 * x, 0)));
        path.Add((posStart + new Vector3(7 * x, (1 * y))));
        path.Add((posEnd - new Vector3(1 * x, (6 * y))));
        path.Add((posEnd - new Vector3((0.5f * x), (4 * y))));
        path.Add((posEnd));
        return path.ToArray();
    }
    /// <summary>
    /// Builds a seven-point curve from posStart to the grid position (dx, dy). The start x is
    /// mirrored when dx is at least width / 2 using integer division, so with width 7 every column
    /// from 3 up mirrors. posEnd comes from GridToVector(dx, -dy, distance), where the two
    /// negations give a y of dy × distance. The last three points share x = posEnd.x, so the route
    /// ends with a vertical run into the cell.
    /// </summary>
    private Vector3[] MovePath2(int dx, int dy, Vector3 posStart)
    {
        if (dx >= width/2)
        {
            posStart[0] = -posStart[0];
        }

        List<Vector3> path = new List<Vector3>();
        Vector3 posEnd = GridToVector(dx,-dy,distance);
        float x = (posEnd[0] - posStart[0]) / 10;
        // Example: width 6, distance 1, dx 4, dy 2, start (-4, 0). Since 4 ≥ 3 the start becomes
        // (4, 0), and the end is (1, 2), so x = -0.3 and y = 0.2. The points are (4, 0), (3.4,
        // -0.6), (2.5, 0), (1.9, 0.6), (1, 1.2), (1, 1.6), (1, 2).
        float y = (posEnd[1] - posStart[1]) / 10;
        path.Add(posStart);
        path.Add((posStart + new Vector3(2 * x, -3 * y)));
        path.Add((posStart + new Vector3(5 * x, 0)));
        path.Add((posStart + new Vector3(7 * x, 3 * y)));
        
        path.Add((posStart + new Vector3(10 * x, 6 * y)));
        path.Add((posStart + new Vector3(10 * x, 8 * y)));
        path.Add((posEnd));
        
        return path.ToArray();
   }

    /// <summary>
    /// Builds a two-point path that slides into the cell (dx, dy) at a fixed height. Columns in the
    /// left half (dx at most width / 2, with float division) start three distance units left of
    /// column 0; the rest start three units right of column width - 1. Passing -1 as dis makes
    /// GridToVector use distance. Example: width 6, distance 1, dx 1, dy 3 gives (-6, 3) and then
    /// (-2, 3).
    /// </summary>
    private Vector3[] MoveDontSort(int dx, int dy)
    {
        List<Vector3> path = new List<Vector3>();

        // Float division here, unlike MovePath2: with width 7, column 3 counts as the left half
        // here, but MovePath2 mirrors it.
        if (dx <= width/2f)
        {
            path.Add(GridToVector(0, -dy, -1)-new Vector3(distance*3,0));
            path.Add(GridToVector(dx, -dy,-1));
        }

        else
        {
            path.Add(GridToVector(width-1, -dy,-1) + new Vector3(distance*3, 0));
            path.Add(GridToVector(dx, -dy,-1));
        }
        return path.ToArray();
    }

    /// <summary>
    /// Maps a grid cell to a position centred on x = 0: ((dx - width / 2) × dis, -dy × dis, 0). -1
    /// marks "use distance"; it is exactly representable as a float, so the equality test behaves
    /// as intended. Example: width 8, dis 1 and cell (5, 2) give (1, -2, 0).
    /// </summary>
    internal static Vector3 GridToVector(float dx, float dy, float dis = -1)
    {
        if (dis == -1) dis = distance;
        return new Vector3(dx - (width * 0.5f), -dy) * dis;
    }
    
    /// <summary>
    /// Same centring as GridToVector, but only y is scaled by dis and y keeps its sign: (dx - width
    /// / 2, dy × dis, 0). With width 8 and dis 2, cell (5, 2) gives (1, 4, 0).
    /// </summary>
    internal static Vector3 GridToVector2(float dx, float dy, float dis = -1)
    {
        if (dis == -1) dis = distance;
        return new Vector3(dx - (width * 0.5f), dy * dis);
    }

    /// <summary>
    /// Draws totalEnemyCoin distinct values from 0 to totalEnemy - 1 by rejection: a repeated draw
    /// does not advance j. Drawing stops only once that many distinct values exist, so
    /// totalEnemyCoin must not exceed totalEnemy, and rejections become more frequent as the two
    /// get close. A count of zero returns an empty list at once.
    /// </summary>
    List<int> RandomListItemCoinNew(int totalEnemyCoin, int totalEnemy)
    {
        List<int> random = new List<int>();     
        for (int j = 0; j < totalEnemyCoin; )
        {            
            // The int overload excludes its upper bound, so the values match the countdown range
            // the spawners compare against.
            int a = UnityEngine.Random.Range(0 , totalEnemy);
            if (!random.Contains(a))
            {
                random.Add(a);
                j++;
            }
        }
        return random;
    }

    /// <summary>
    /// Marks NumberPower distinct enemies in _list as Power carriers, choosing only among those
    /// whose itemDrop is None. Each pass of the for loop draws one index, and a draw that hits a
    /// taken index or an enemy already carrying an item is simply repeated. NumberPower must
    /// therefore not exceed the number of enemies with itemDrop None. An empty _list does nothing.
    /// </summary>
    private void RandomItemPower(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        if (_list.Count > 0)
        {
            List<int> random = new List<int>();     
            for (int j = 0; j < _wave.NumberPower; )
            {            
                int a = UnityEngine.Random.Range(0 , _list.Count);
                var _script = _list[a].GetComponent<Enemy>();              
                // Acts as an if: setting itemDrop to Power makes the condition false straight
                // away, so the body runs at most once per draw.
                while (!random.Contains(a) && _script.itemDrop == TypeItem.None)
                {
                    _script.itemDrop = TypeItem.Power;
                    random.Add(a);
                    j++;
                }
               
            }  

        }
    }
    /// <summary>
    /// Same selection for Super drops, counted by NumberSuper. Every spawner calls it after
    /// RandomItemPower, so Power carriers are not eligible, and NumberPower plus NumberSuper must
    /// fit within the enemies whose itemDrop was None.
    /// </summary>
    private void RandomItemSuper(WaveEnemyInfos _wave, List<GameObject> _list)
    {
        if (_list.Count > 0)
        {
            List<int> random = new List<int>();     
            for (int j = 0; j < _wave.NumberSuper; )
            {            
                int a = UnityEngine.Random.Range(0 , _list.Count);
                var _script = _list[a].GetComponent<Enemy>();              
                while (!random.Contains(a) && _script.itemDrop == TypeItem.None)
                {
                    _script.itemDrop = TypeItem.Super;
                    random.Add(a);
                    j++;
                }
            }

        }
    }
    
    /// <summary>
    /// Moves a freshly spawned enemy to its entry point for the given EntryStyle: Top puts it at
    /// (0, 8), and Left and Right use the shared matrix entry points. None, or any value not
    /// listed, keeps the spawn position. It sets the world position, and the caller does this
    /// before parenting.
    /// </summary>
    void SetPositionEnemyInit(GameObject _obj, EntryStyle _typeMove)
    {
        switch (_typeMove)
        {
            case EntryStyle.None:
                break;
            case EntryStyle.Top:
                _obj.transform.position = Vector3.up * 8;
                break;
            case EntryStyle.Left:
                _obj.transform.position = Vector3Manager.Instance.POSLEFTMATRIX;
                break;
            case EntryStyle.Right:
                _obj.transform.position = Vector3Manager.Instance.POSRIGHTMATRIX;
                break;
        }
    }
    
    /// <summary>
    /// Adds the enemy to the typed list for its 1-based type id. Only ids 1 to 7 and 10 have lists;
    /// other values such as 8 or 9 are added to none, so no EnemyNAttack loop can pick those
    /// enemies.
    /// </summary>
    void AddListEnemySpecific(GameObject obj, int _type)
    {
        switch (_type)
        {
            case 1:
                ListEnemy1.Add(obj);
                break;
            case 2:
                ListEnemy2.Add(obj);
                break;
            case 3:
                ListEnemy3.Add(obj);
                break;
            case 4:
                ListEnemy4.Add(obj);
                break;
            case 5:
                ListEnemy5.Add(obj);
                break;
            case 6:
                ListEnemy6.Add(obj);
                break;
            case 7:
                ListEnemy7.Add(obj);
                break;
            case 10:
                ListEnemy10.Add(obj);
                break;
        }
    }
}
