/*
 * Runs the wave sequence of a level. On the start event it picks a wave config: one loaded from
 * Resources per level in Classic mode, or the inspector array cycled in Endless mode. It then
 * starts a coroutine that spawns that wave's enemies, traps, gift boxes or spawners and records in
 * totalEnemyOfWay how many must be cleared. Each enemy-death event decrements that counter, and at
 * zero the next wave is loaded through LoadWave, or on the last wave a boss is spawned or level
 * completion is posted. waveIndex, typeWaveInLevel, enemyControll and ListAll are shared by the
 * loaders, the death handler and the movement coroutines, so a loader must set them before deaths
 * arrive. Player death, revival, restart, game over, map and level-complete events stop or restart
 * the work; every coroutine here runs on this component, so StopAllCoroutines ends spawning,
 * attacks and formation moves together.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Holds all wave state for one play session; the Player field must be assigned in the scene, since
/// Awake reads the player's HealthController from it.
/// </summary>
public class LevelManager : MonoBehaviour
{
    #region Variable

    /// <summary>
    /// Config of the current Classic level, loaded by LoadLevelData; CheckEndWave, OnPlayerRevive
    /// and MoveAgain read it, so in Classic mode it must be set before any death event arrives.
    /// </summary>
    private WayConfigData WaveCF; // chua du lieu Wave cua 1 level
    /// <summary>
    /// Endless mode walks this inspector array in order, indexed by levelEndless, and wraps back to
    /// the first entry after the last.
    /// </summary>
    [SerializeField] private WayConfigData[] WaveCFs; // chua nhieu level, duocc dung tren Level Endless Mode

    /// <summary>
    /// Path set handed to the EnemyController spawn coroutines and used by the path-following
    /// formation moves below.
    /// </summary>
    [SerializeField] private PathController PathsResources;    

    /// <summary>
    /// Index into Waves of whichever config is active; set to 0 on game start and on each Endless
    /// level change, and incremented only when a wave is cleared.
    /// </summary>
    private int waveIndex; // vi tri index WaveCF
    /// <summary>
    /// Objects left to clear in the current wave: each loader overwrites it with the wave's total,
    /// each death event decrements it, and reaching 0 ends the wave.
    /// </summary>
    private int totalEnemyOfWay; // tong so luong enemy, trap, giftbox dang su dung
    private int levelSelected;
    /// <summary>
    /// Index into WaveCFs, used only in Endless mode.
    /// </summary>
    private int levelEndless; // Level dang su dung Endless

    /// <summary>
    /// Cleared when enemy, trap and gift waves load, and set when a boss spawn is started.
    /// </summary>
    private bool isSpawnBoss; // Don't spawn Boss more than once

    /// <summary>
    /// Set by every dispatcher when it starts a wave coroutine; CheckEndWave branches on it to
    /// decide how a death is counted.
    /// </summary>
    private TypeWaveLevel typeWaveInLevel; // Type Wave Level
    /// <summary>
    /// Replaced by a new instance for each enemy wave; its lists hold that wave's live enemies,
    /// grouped for the attack coroutines.
    /// </summary>
    private EnemyController enemyControll; // Add method and event
    /// <summary>
    /// Handles from StartEnemyAttack, kept so that StopCouroutineEnemyAttack can stop one group's
    /// attack once that group's list is empty.
    /// </summary>
    private Coroutine coroutineE2;
    private Coroutine coroutineE3;
    private Coroutine coroutineE4;
    private Coroutine coroutineE5;
    private Coroutine coroutineE6;        
    private Coroutine coroutineE10;
    /// <summary>
    /// Must be assigned before Awake; its HealthController decides whether a cleared last wave may
    /// end the level or spawn the boss.
    /// </summary>
    public GameObject Player;
    private HealthController HealthPlayer;
    /// <summary>
    /// Live enemies of the current wave; Update points it at enemyControll.ListAllEnemy, and the
    /// formation coroutines are handed whatever list it refers to when they start.
    /// </summary>
    public List<GameObject>  ListAll;
    /// <summary>
    /// The delegates are kept in fields so OnDestroy can remove the exact instances that Start
    /// registered.
    /// </summary>
    private System.Action<object> onEnemyDieHandler;
    private System.Action<object> onPlayerDieHandler;
    private System.Action<object> onPlayerRevivalHandler;
    private System.Action<object> onStartGameHandler;
    private System.Action<object> onRestartHandler;
    private System.Action<object> onGameOverHandler;
    private System.Action<object> onLevelCompleteHandler;
    private System.Action<object> onUIHandler;
  
    #endregion

    /// <summary>
    /// Local mirror of TypeWaves recording the kind of the running wave; TypeWaves.Bonus maps to
    /// Gift.
    /// </summary>
    private enum TypeWaveLevel
    {
        Enemy,
        Trap,
        Gift,
        SpawnE
    }

    private void Awake()
    {
        // Runs before Start, so HealthPlayer is ready before any event handler can fire.
        HealthPlayer = Player.GetComponent<HealthController>();
        ListAll = new List<GameObject>();
    }

    private void Start()
    {
        ResetWayIndex();
        // The death payload is cast to string, the destroyed object's name, which is then matched
        // against names in the enemy lists.
        onEnemyDieHandler = (param) => OnEnemyDie((string)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnEnemyDie, onEnemyDieHandler);
        onPlayerDieHandler = (param) => OnPlayerDie();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerDie, onPlayerDieHandler);
        onPlayerRevivalHandler = (param) => OnPlayerRevive();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerRevival, onPlayerRevivalHandler);
        onStartGameHandler = (param) => OnStartGame();
        EventDispatcher.Instance.RegisterListener(EventID.OnStartGame, onStartGameHandler);
        onRestartHandler = (param) => OnRestart();
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
        onGameOverHandler = (param) => OnGameOver();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onGameOverHandler);
        onLevelCompleteHandler = (param) => OnLevelComplete();
        EventDispatcher.Instance.RegisterListener(EventID.OnLevelComplete, onLevelCompleteHandler);
        // OnUI carries an int that is cast here, although OnMap does not use its value.
        onUIHandler = (param) => OnMap((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
    }

    private void Update()
    {
        if (enemyControll != null)
        {
            // List is a reference type, so this shares the controller's list object rather than
            // copying it; whenever GetListEnemyCurrent re-assigns ListAllEnemy, the next frame
            // picks up the new reference.
            ListAll = enemyControll.ListAllEnemy;
        }
    }

    #region GameManager

    /// <summary>
    /// Load Data in Wave
    /// </summary>
    private void LoadLevelData(int _level)
    {
        // Level n is read from the resource path Levels/Leveln, so level 3 gives Levels/Level3; a
        // missing asset leaves WaveCF null and no wave starts.
        WaveCF = Resources.Load<WayConfigData>("Levels/Level" + _level);

        if (WaveCF != null)
        {
            // Dispatches on the kind of the wave at waveIndex, which is 0 after ResetWayIndex, and
            // records it in typeWaveInLevel so later deaths are counted under the matching case.
            switch (WaveCF.Waves[waveIndex].TypeWave)
            {
                case TypeWaves.Enemy:
                    {
                        StartCoroutine(LoadLevelEnemy(WaveCF));
                        typeWaveInLevel = TypeWaveLevel.Enemy;
                        break;
                    }
                case TypeWaves.Trap:
                    {
                        StartCoroutine(LoadLevelTrap(WaveCF));
                        typeWaveInLevel = TypeWaveLevel.Trap;
                        break;
                    }
                case TypeWaves.Bonus:
                    {
                        typeWaveInLevel = TypeWaveLevel.Gift;
                        StartCoroutine(LoadLevelGiftBox(WaveCF));
                        break;
                    }
                case TypeWaves.SpawnE:
                    {
                        typeWaveInLevel = TypeWaveLevel.SpawnE;
                        StartCoroutine(LoadLevelSpawnEnemy(WaveCF));
                        break;
                    }
            }
        }
        else
        {
            Debug.Log("Data wave is null");
        }
    }

    /// <summary>
    /// Same dispatch as LoadLevelData, but for a config passed in; Endless mode calls it with an
    /// entry of WaveCFs, and it leaves the WaveCF field untouched.
    /// </summary>
    private void LoadLevelData2(WayConfigData _waveCF)
    {
        if (_waveCF != null)
        {
            switch (_waveCF.Waves[waveIndex].TypeWave)
            {
                case TypeWaves.Enemy:
                    {
                        StartCoroutine(LoadLevelEnemy(_waveCF));
                        typeWaveInLevel = TypeWaveLevel.Enemy;
                        break;
                    }
                case TypeWaves.Trap:
                    {
                        StartCoroutine(LoadLevelTrap(_waveCF));
                        typeWaveInLevel = TypeWaveLevel.Trap;
                        break;
                    }
                case TypeWaves.Bonus:
                    {
                        typeWaveInLevel = TypeWaveLevel.Gift;
                        StartCoroutine(LoadLevelGiftBox(_waveCF));
                        break;
                    }
                case TypeWaves.SpawnE:
                    {
                        typeWaveInLevel = TypeWaveLevel.SpawnE;
                        StartCoroutine(LoadLevelSpawnEnemy(_waveCF));
                        break;
                    }
            }
        }
        else
        {
            Debug.Log("Data wave is null");
        }
    }

    /// <summary>
    /// Rest wave index
    /// </summary>
    private void ResetWayIndex()
    {
        // Called from Start and on each game start so every run begins at the first wave.
        waveIndex = 0;
    }

    /// <summary>
    /// Player death
    /// </summary>
    private void OnPlayerDie()
    {
        // Trap waves keep running while the player is dead, so their traps and meteors continue;
        // any other wave kind halts all coroutines here, including spawning and attacks, and
        // OnPlayerRevive restarts what it needs.
        if (typeWaveInLevel != TypeWaveLevel.Trap)
        {
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Enemy death
    /// </summary>
    private void OnEnemyDie(string objName)
    {
        // Classic and Endless count deaths differently: Classic goes through CheckEndWave with
        // typeWaveInLevel, while Endless decrements one counter for any wave kind.
        if(GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            if (WaveCF != null)
            {
                // Only enemy waves keep enemy lists; in other wave kinds a death only lowers the
                // counter.
                if (WaveCF.Waves[waveIndex].TypeWave == TypeWaves.Enemy)
                {
                    // Removes entries whose name equals the reported object name from ListAll.
                    for (int i = 0; i < ListAll.Count; i++)
                    {
                        if (ListAll[i].name == objName)
                        {
                            ListAll.RemoveAt(i);
                        }
                    }

                    // Prunes the controller's grouped lists so that the emptiness checks in
                    // StopCouroutineEnemyAttack see this death.
                    GetListEnemyCurrent(objName); // remove enemy in enemy list
                 
                    // Then stops any attack coroutine whose enemy group has just become empty.
                    StopCouroutineEnemyAttack(enemyControll);
                }
            }
            // Runs for every death in Classic mode, whatever the wave kind.
            CheckEndWave(typeWaveInLevel);
        }
        else if(GameManager.Instance.TypeMode == GameManager.TypeModeGame.Endless)
        {
            // Endless mode reads the active config from WaveCFs[levelEndless] rather than from
            // WaveCF.
            if (WaveCFs[levelEndless] != null)
            {
                if (WaveCFs[levelEndless].Waves[waveIndex].TypeWave == TypeWaves.Enemy)
                {
                    for (int i = 0; i < ListAll.Count; i++)
                    {
                        if (ListAll[i].name == objName)
                        {
                            ListAll.RemoveAt(i);
                        }
                    }

                    GetListEnemyCurrent(objName); // remove enemy in enemy list

                    StopCouroutineEnemyAttack(enemyControll);
                }
            }

            EndWaveAndLoadLevelEndLess();
        }
    }

    /// <summary>
    /// Passes the dead object's name to ListCurrentCount for each grouped list and for
    /// ListAllEnemy, and stores each result back on the controller.
    /// </summary>
    private void GetListEnemyCurrent(string _objName)
    {
        enemyControll.ListEnemy2 = enemyControll.ListCurrentCount(_objName, enemyControll.ListEnemy2);
        enemyControll.ListEnemy3 = enemyControll.ListCurrentCount(_objName, enemyControll.ListEnemy3);
        enemyControll.ListEnemy4 = enemyControll.ListCurrentCount(_objName, enemyControll.ListEnemy4);
        enemyControll.ListEnemy5 = enemyControll.ListCurrentCount(_objName, enemyControll.ListEnemy5);
        enemyControll.ListEnemy6 = enemyControll.ListCurrentCount(_objName, enemyControll.ListEnemy6);
        enemyControll.ListAllEnemy = enemyControll.ListCurrentCount(_objName, enemyControll.ListAllEnemy);
    }

    /// <summary>
    /// Checks the six attack groups one by one and stops a group's coroutine when its list is
    /// empty; a null handle means that attack was never started, so it is skipped.
    /// </summary>
    private void StopCouroutineEnemyAttack(EnemyController _enemyControll)
    {
        if (_enemyControll.ListEnemy2.Count <= 0 && coroutineE2 != null)
        {
            StopCoroutine(coroutineE2);
        }

        if (_enemyControll.ListEnemy3.Count <= 0 && coroutineE3 != null)
        {
            StopCoroutine(coroutineE3);
        }

        if (_enemyControll.ListEnemy4.Count <= 0 && coroutineE4 != null )
        {
            StopCoroutine(coroutineE4);
        }

        if (_enemyControll.ListEnemy5.Count <= 0 && coroutineE5 != null )
        {
            StopCoroutine(coroutineE5);
        }

        if (_enemyControll.ListEnemy6.Count <= 0 && coroutineE6 != null)
        {
            StopCoroutine(coroutineE6);
        }

        if (_enemyControll.ListEnemy10.Count <= 0 && coroutineE10 != null)
        {
            StopCoroutine(coroutineE10);
        }
    }

    /// <summary>
    /// Check wave and Load data if wave not end
    /// </summary>
    private void CheckEndWave(TypeWaveLevel _typeWaveInLevel)
    {
        // Every case decrements totalEnemyOfWay and acts only when it hits 0. A wave counts as the
        // last one when waveIndex >= Waves.Count - 1, so with 3 waves that is index 2.
        switch (_typeWaveInLevel)
        {
            case TypeWaveLevel.Enemy:
                {
                    totalEnemyOfWay--;
                    // The clamp holds the counter at 0 instead of letting it reach -1. When
                    // OnPlayerRevive calls this again with the counter already at 0, the zero test
                    // passes once more and the end-of-wave logic reruns.
                    totalEnemyOfWay = Mathf.Clamp(totalEnemyOfWay, 0, 100);

                    if (totalEnemyOfWay == 0)
                    {
                        if (WaveCF.Boss)
                        {

                            // The last wave ends in a boss only if the player object exists, has
                            // health above 0 and an enabled HealthController; otherwise neither
                            // branch runs, and the check is repeated on revival.
                            if (waveIndex >= WaveCF.Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                            {
                                // isSpawnBoss prevents a second boss if this branch is reached
                                // again before the next wave load resets the flag.
                                if (!isSpawnBoss)
                                {
                                    isSpawnBoss = true;
                                    StartCoroutine(SpawnBoss());
                                }
                            }
                            else if (waveIndex < WaveCF.Waves.Count - 1)
                            {
                                waveIndex++;

                                LoadWave(WaveCF);
                            }
                        }
                        else
                        {
                            // Same last-wave test as the boss branch, but for a level without a
                            // boss.
                            if (waveIndex >= WaveCF.Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                            {
                                // A non-boss Classic enemy level completes after a 1 second delay
                                // through PosEvenComplete, whereas trap, gift and spawner waves
                                // post completion at once.
                                StartCoroutine(PosEvenComplete(1));
                            }
                            else if (waveIndex < WaveCF.Waves.Count - 1)
                            {
                                waveIndex++;

                                LoadWave(WaveCF);
                            }
                        }
                    }

                    break;
                }
            case TypeWaveLevel.Trap:
                {
                    totalEnemyOfWay--;
                    // Same handling as the enemy case, with an upper bound of 200.
                    totalEnemyOfWay = Mathf.Clamp(totalEnemyOfWay, 0, 200);

                    if (totalEnemyOfWay == 0)
                    {
                        if (WaveCF.Boss)
                        {

                            // The boss is spawned on a cleared last trap wave only while the
                            // player is alive.
                            if (waveIndex >= WaveCF.Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                            {
                                Debug.Log("Load Boss!");
                                if (!isSpawnBoss)
                                {
                                    isSpawnBoss = true;
                                    StartCoroutine(SpawnBoss());
                                }
                            }
                            else
                            {
                                // Unlike the enemy case, a trap wave that is not the last one
                                // advances only while the player is alive.
                                if (Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                                {
                                    waveIndex++;
                                    LoadWave(WaveCF);
                                }
                            }
                        }
                        else
                        {
                            // Completion is posted immediately here, with no delay.
                            if (waveIndex >= WaveCF.Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                            {
                                this.PostEvent(EventID.OnLevelComplete);
                                Debug.Log("Level complete!");
                            }
                            else
                            {
                                if (Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                                {
                                    waveIndex++;
                                    LoadWave(WaveCF);
                                }
                            }
                        }
                    }
                    break;
                }

            case TypeWaveLevel.Gift:
                {
                    totalEnemyOfWay--;
                    // Gift and spawner waves decrement without a clamp.
                    if (totalEnemyOfWay == 0)
                    {
                        if (WaveCF.Boss)
                        {
                            // Same last-wave and player checks as the enemy and trap cases.
                            if (waveIndex >= WaveCF.Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                            {
                                if (!isSpawnBoss)
                                {
                                    isSpawnBoss = true;
                                    StartCoroutine(SpawnBoss());
                                }
                            }
                            else if (waveIndex < WaveCF.Waves.Count - 1)
                            {
                                Debug.Log("Load wave next!");
                                waveIndex++;

                                LoadWave(WaveCF);
                            }
                        }
                        else
                        {
                            Debug.Log("Way gift " + waveIndex + " clear");
                            // On the last gift wave with a live player the level completes at
                            // once; earlier gift waves advance regardless of health.
                            if (waveIndex >= WaveCF.Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                            {
                                this.PostEvent(EventID.OnLevelComplete);
                                Debug.Log("Level complete!");
                            }
                            else if (waveIndex < WaveCF.Waves.Count - 1)
                            {
                                waveIndex++;

                                LoadWave(WaveCF);
                            }
                        }
                    }

                    break;
                }
            case TypeWaveLevel.SpawnE:
                {
                    totalEnemyOfWay--;
                    if (totalEnemyOfWay == 0)
                    {
                        if (WaveCF.Boss)
                        {
                            // Spawner waves follow the same boss, advance and completion rules as
                            // gift waves.
                            if (waveIndex >= WaveCF.Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                            {
                                if (!isSpawnBoss)
                                {
                                    isSpawnBoss = true;
                                    StartCoroutine(SpawnBoss());
                                }
                            }
                            else if (waveIndex < WaveCF.Waves.Count - 1)
                            {
                                Debug.Log("Load wave next!");
                                waveIndex++;

                                LoadWave(WaveCF);
                            }
                        }
                        else
                        {
                            if (waveIndex >= WaveCF.Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
                            {
                                this.PostEvent(EventID.OnLevelComplete);
                                Debug.Log("Level complete!");
                            }
                            else if (waveIndex < WaveCF.Waves.Count - 1)
                            {
                                waveIndex++;

                                LoadWave(WaveCF);
                            }
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Posts OnLevelComplete after the given delay; a StopAllCoroutines call during the wait
    /// cancels the post.
    /// </summary>
    private IEnumerator PosEvenComplete(float second)
    {
        yield return new WaitForSeconds(second);
        this.PostEvent(EventID.OnLevelComplete);
        Debug.Log("Level complete!");
    }

    /// <summary>
    /// Endless counterpart of CheckEndWave: a single counter covers every wave kind, and clearing
    /// the last wave moves to the next config in WaveCFs instead of ending the level.
    /// </summary>
    private void EndWaveAndLoadLevelEndLess()
    {

        totalEnemyOfWay--;
        // Clamped at 0, so a revival that calls this with the counter already at 0 runs the end
        // logic again.
        totalEnemyOfWay = Mathf.Clamp(totalEnemyOfWay, 0, 100);

        if (totalEnemyOfWay == 0)
        {
            // On the last wave of the current config, with the player alive, the run moves to the
            // next config and starts again from its wave 0.
            if (waveIndex >= WaveCFs[levelEndless].Waves.Count - 1 && Player != null && HealthPlayer.CurrentHealth > 0 && HealthPlayer.enabled)
            {
                // Stops the cleared wave's coroutines and empties ListAll before loading, so its
                // formation and attack coroutines do not carry over into the next wave.
                StopAllCoroutines();
                ListAll.Clear();
                waveIndex = 0;
                levelEndless++;

                // Wraps around: with 3 configs, levelEndless runs 0, 1, 2 and then returns to 0.
                if(levelEndless >= WaveCFs.Length)
                {
                    levelEndless = 0;
                }

                LoadLevelData2(WaveCFs[levelEndless]);
            }
            else if (waveIndex < WaveCFs[levelEndless].Waves.Count - 1)
            {
                StopAllCoroutines();
                ListAll.Clear();
                waveIndex++;
                LoadWave(WaveCFs[levelEndless]);
            }
        }
    }

    /// <summary>
    /// On Start game
    /// </summary>
    private void OnStartGame() 
    {
        // Classic loads the level number held by GameManager, while Endless always restarts from
        // the first config.
        if(GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            ResetWayIndex();
            LoadLevelData(GameManager.Instance.LevelCurrent);
        }
        else if(GameManager.Instance.TypeMode == GameManager.TypeModeGame.Endless)
        {
            Debug.Log("Endless!");
            ResetWayIndex();
            levelEndless = 0;
            LoadLevelData2(WaveCFs[levelEndless]);
        }
    }

    private IEnumerator SpawnBoss()
    {
        // The level is read before the waits. The boss index is LevelCurrent / 7 - 1 in integer
        // division: level 7 gives 0, level 14 gives 1, and level 20 also gives 1.
        int CurrentLevel = GameManager.Instance.LevelCurrent;
        yield return new WaitForSeconds(2);

        // The warning sound and effect come 2 seconds in, with the effect at (0,3,0); the boss
        // appears 2 seconds later at (0,8,0).
        SoundController.PlaySoundEffect(SoundController.Instance.Warning);
        PoolManagerController.Effect.Spawn(EffectManager.Instance.Fx_War_Boss, Vector3.up * 3, Quaternion.identity);

        yield return new WaitForSeconds(2);
        PoolManagerController.Enemy.Spawn(DataManager.Instance.ArrBoss[(CurrentLevel / 7) - 1], Vector3.up * 8, Quaternion.identity);
    }

    private void OnPlayerRevive()
    {
        // Revival resumes what OnPlayerDie stopped: it restarts the attack coroutines of an enemy
        // wave, then reruns the end-of-wave check if the counter reached 0 while the player was
        // down.
        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            if (WaveCF != null)
            {
                if (WaveCF.Waves[waveIndex].TypeWave == TypeWaves.Enemy)
                {
                    // Starts new attack coroutines for the current wave's groups; StartEnemyAttack
                    // does nothing when the counter is 0.
                    StartEnemyAttack(WaveCF.Waves[waveIndex].EnemyWaves, enemyControll);
                }
            }

            // Covers a last wave cleared while the player was dead. CheckEndWave decrements again,
            // and in the clamped enemy and trap cases the counter stays at 0, so the check goes
            // through.
            if (totalEnemyOfWay == 0)
            {
                CheckEndWave(typeWaveInLevel);
            }

        }
        else
        {
            if (WaveCFs[levelEndless] != null)
            {
                if (WaveCFs[levelEndless].Waves[waveIndex].TypeWave == TypeWaves.Enemy)
                {
                    // Endless revival restarts attacks but not the formation movement.
                    StartEnemyAttack(WaveCFs[levelEndless].Waves[waveIndex].EnemyWaves, enemyControll);
                }
            }

            // Same rerun as in Classic, through the Endless end-of-wave logic.
            if (totalEnemyOfWay == 0)
            {
                EndWaveAndLoadLevelEndLess();
            }
        }

        // Formation movement restarts only for Classic enemy waves, after the 2 second wait in
        // MoveAgain.
        if (WaveCF != null)
        {
            if (WaveCF.Waves[waveIndex].TypeWave == TypeWaves.Enemy && GameManager.Instance.TypeMode != GameManager.TypeModeGame.Endless)
            {
                StartCoroutine(MoveAgain());
            }
        }
       
    }

    #endregion

    #region LoadLevel

    /// <summary>
    /// Create gift box
    /// </summary>
    private IEnumerator LoadLevelGiftBox(WayConfigData waveCf)
    {
        // Yields WFSLOADWAVE before the gift wave is announced and spawned.
        yield return WaiForSecondManager.Instance.WFSLOADWAVE;



        // Send to UI_Gameplay;
        if(GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            // Wave numbers are posted 1-based, so index 0 of 4 waves posts Wave(1, 4). In Classic
            // mode WaveCF is the same config that was passed in as waveCf.
            this.PostEvent(EventID.OnWayStart, new Wave(waveIndex + 1, WaveCF.Waves.Count));
        }
      

        // The body ends with yield break, so it runs at most once and handles only the current
        // wave.
        while (waveIndex < waveCf.Waves.Count)
        {
            // Waits the gift wave's WaitTime before spawning.
            yield return new WaitForSeconds(waveCf.Waves[waveIndex].GiftWaves.WaitTime);

            GiftBoxManager giftBox = new GiftBoxManager();

            // The counter becomes the number of gifts in this wave.
            totalEnemyOfWay = SpawnGiftBoxWave(waveCf, giftBox, waveIndex);
            yield break;
        }
    }

    /// <summary>
    /// Spawner wave loader: the same announce, wait and spawn sequence as the gift loader, with
    /// SpawnSpawnTrap returning the count to clear.
    /// </summary>
    private IEnumerator LoadLevelSpawnEnemy(WayConfigData waveCf)
    {
        yield return WaiForSecondManager.Instance.WFSLOADWAVE;



        // Send to UI_Gameplay;
        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            this.PostEvent(EventID.OnWayStart, new Wave(waveIndex + 1, WaveCF.Waves.Count));
        }

        while (waveIndex < waveCf.Waves.Count)
        {
            // Waits the spawner wave's TimeStartWave before spawning.
            yield return new WaitForSeconds(waveCf.Waves[waveIndex].SpawnWaves.TimeStartWave);

            SpawnController spawnT = new SpawnController();
            
            totalEnemyOfWay = spawnT.SpawnSpawnTrap(waveCf.Waves[waveIndex].SpawnWaves);
            yield break;
        }
    }

    /// <summary>
    /// Create gift box with wave 
    /// </summary>
    private int SpawnGiftBoxWave(WayConfigData waveCf, GiftBoxManager _giftBox, int _waveIndex)
    {
        // Resets the boss guard for this wave, sets the counter to the gift count and spawns the
        // gifts. The value is both stored and returned, and the caller stores it again.
        isSpawnBoss = false;
        totalEnemyOfWay = waveCf.Waves[_waveIndex].GiftWaves.ListGifts.Count;
        _giftBox.SpawnGift(waveCf.Waves[_waveIndex].GiftWaves);
        return totalEnemyOfWay;
    }

    /// <summary>
    /// Create trap and meteorites
    /// </summary>
    private IEnumerator LoadLevelTrap(WayConfigData waveCf)
    {
        yield return WaiForSecondManager.Instance.WFSLOADWAVE;
        

        // Send to UI_Gameplay;
        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            this.PostEvent(EventID.OnWayStart, new Wave(waveIndex + 1, waveCf.Waves.Count));
        }

        while (waveIndex < waveCf.Waves.Count)
        {
            isSpawnBoss = false;
            // Waits the trap wave's TimeStartWave before spawning traps.
            yield return new WaitForSeconds(waveCf.Waves[waveIndex].TrapWaves.TimeStartWave);

            TrapController traps = new TrapController();

            // The counter comes from SpawnTrap; meteors are started separately below.
            totalEnemyOfWay = traps.SpawnTrap(waveCf.Waves[waveIndex].TrapWaves);

            MeteorsManager meteorites = new MeteorsManager();

            TypeMeteorite(meteorites, waveCf.Waves[waveIndex].TrapWaves);

            yield break;
        }
    }

    /// <summary>
    /// Chooses the meteor coroutine by the wave's meteor type; it runs on this component, so
    /// StopAllCoroutines ends it as well.
    /// </summary>
    private void TypeMeteorite(MeteorsManager _meteorite, WaveTrapInfos _wave)
    {
        switch (_wave.Meteors.Type)
        {
            case TypeMeteors.Center:
                {
                    StartCoroutine(_meteorite.SpawnMeteoriCenter(_wave));
                    break;
                }
            case TypeMeteors.Left:
                {
                    StartCoroutine(_meteorite.SpawnMeteoriLeft(_wave));
                    break;
                }
            case TypeMeteors.Right:
                {
                    StartCoroutine(_meteorite.SpawnMeteoriRight(_wave));
                    break;
                }
            default:
                Debug.Log("Don't have type of meteorite!");
                break;
        }
    }

    /// <summary>
    /// Create enemy
    /// </summary>
    private IEnumerator LoadLevelEnemy(WayConfigData waveCf)
    {        
        // Only Classic waits and announces the wave; Endless starts an enemy wave at once.
        if (GameManager.Instance.TypeMode == GameManager.TypeModeGame.Classic)
        {
            yield return WaiForSecondManager.Instance.WFSLOADWAVE;
            this.PostEvent(EventID.OnWayStart, new Wave(waveIndex + 1, waveCf.Waves.Count));
        }

        while (waveIndex < waveCf.Waves.Count)
        {
            isSpawnBoss = false;

            // Waits the wave's TimeStartWay before any markers or enemies appear.
            yield return new WaitForSeconds(waveCf.Waves[waveIndex].EnemyWaves.TimeStartWay);


            // Danger and safe markers are spawned at their configured positions; if there are any,
            // the wave waits another 2.5 seconds before enemies appear.
            for (var i = 0; i < waveCf.Waves[waveIndex].EnemyWaves.Dangers.Count; i++)
                PoolManagerController.Others.Spawn(EnemyManager.Intance.DangerObj, waveCf.Waves[waveIndex].EnemyWaves.Dangers[i].Position, Quaternion.identity);

            for (var i = 0; i < waveCf.Waves[waveIndex].EnemyWaves.Safes.Count; i++)
                PoolManagerController.Others.Spawn(EnemyManager.Intance.SafeObj, waveCf.Waves[waveIndex].EnemyWaves.Safes[i].Position, Quaternion.identity);

            if (waveCf.Waves[waveIndex].EnemyWaves.Dangers.Count > 0 || waveCf.Waves[waveIndex].EnemyWaves.Safes.Count > 0)
            {
                yield return new WaitForSeconds(2.5f);
            }
            
            // A new controller for each wave; from the next frame on, Update points ListAll at its
            // list.
            enemyControll = new EnemyController();
            // TypeMove picks the spawn pattern. Shape moves do not take the path set, and an
            // unlisted value spawns nothing, although the counter is still set below.
            switch (waveCf.Waves[waveIndex].EnemyWaves.TypeMove)
            {
                case TypeMove.All:
                    {
                        StartCoroutine(enemyControll.SpawnAllEnemy(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy, PathsResources));
                        break;
                    }
                case TypeMove.RowPath:
                    {
                        StartCoroutine(enemyControll.SpawnEnemyFollowRowPath(waveCf.Waves[waveIndex].EnemyWaves, PathsResources, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.CollPath:
                    {
                        StartCoroutine(enemyControll.SpawnEnemyFollowCollPath(waveCf.Waves[waveIndex].EnemyWaves, PathsResources, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.CollNormal:
                    {
                        StartCoroutine(enemyControll.SpawnEnemyFollowCollNormal(waveCf.Waves[waveIndex].EnemyWaves, PathsResources, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.RowNormal:
                    {
                        StartCoroutine(enemyControll.SpawnEnemyFollowRowNormal(waveCf.Waves[waveIndex].EnemyWaves, PathsResources, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape1:
                    {
                        StartCoroutine(enemyControll.ShapeMove1(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape2:
                    {
                        StartCoroutine(enemyControll.ShapeMove2(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape3:
                    {
                        StartCoroutine(enemyControll.ShapeMove3(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape4:
                    {
                        StartCoroutine(enemyControll.ShapeMove4(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape5:
                    {
                        StartCoroutine(enemyControll.ShapeMove5(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape6:
                    {
                        StartCoroutine(enemyControll.ShapeMove6(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape7:
                    {
                        StartCoroutine(enemyControll.ShapeMove7(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape8:
                    {
                        StartCoroutine(enemyControll.ShapeMove8(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                case TypeMove.MoveShape9:
                    {
                        StartCoroutine(enemyControll.ShapeMove9(waveCf.Waves[waveIndex].EnemyWaves, enemyControll.ListAllEnemy));
                        break;
                    }
                default:
                    Debug.Log("Don't move!");
                    break;
            }
            // The counter is set once the spawn coroutine has started, and deaths then count down
            // from the wave's configured total.
            totalEnemyOfWay = waveCf.Waves[waveIndex].EnemyWaves.TotalEnemyOfWave;
            // StartEnemyAttack is subscribed to this controller's StartAttack, so the controller
            // decides when the attack coroutines begin.
            enemyControll.StartAttack += StartEnemyAttack;

            // After TimeStartChange seconds, formation movement starts on the list ListAll refers
            // to at that moment. TypeMoveInMatrix.None has no case here, so such waves do not
            // move.
            yield return new WaitForSeconds(waveCf.Waves[waveIndex].EnemyWaves.TimeStartChange);

            // khi du enemy thi
            switch (waveCf.Waves[waveIndex].EnemyWaves.TypeMoveInMatrix)
            {
                case TypeMoveInMatrix.ChangePositionEnemy:
                    {
                        StartCoroutine(ChangePos(ListAll, waveCf.Waves[waveIndex].EnemyWaves.Speed2, waveCf.Waves[waveIndex].EnemyWaves.TimeRate));
                        break;
                    }
                case TypeMoveInMatrix.EnemyMoveNoLoopPath:
                    {
                        StartCoroutine(MovePathNoLoop(ListAll, waveCf.Waves[waveIndex].EnemyWaves.Speed2, waveCf.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, waveCf.Waves[waveIndex].EnemyWaves));
                        break;
                    }
                case TypeMoveInMatrix.EnemyMoveLoopPath:
                    {
                        StartCoroutine(MovePathLoop(ListAll, waveCf.Waves[waveIndex].EnemyWaves.Speed2, waveCf.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, waveCf.Waves[waveIndex].EnemyWaves));
                        break;
                    }
                case TypeMoveInMatrix.CollMoveNoLoopPath:
                    {
                        StartCoroutine(CollMoveNoLoopPath(ListAll, waveCf.Waves[waveIndex].EnemyWaves.Speed2, waveCf.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, waveCf.Waves[waveIndex].EnemyWaves));
                        break;
                    }
                case TypeMoveInMatrix.RowMoveNoLoopPath:
                    {
                        StartCoroutine(RowMoveNoLoopPath(ListAll, waveCf.Waves[waveIndex].EnemyWaves.Speed2, waveCf.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, waveCf.Waves[waveIndex].EnemyWaves));
                        break;
                    }
                case TypeMoveInMatrix.RowMoveLoopPath:
                    {
                        StartCoroutine(RowMoveLoopPath(ListAll, waveCf.Waves[waveIndex].EnemyWaves.Speed2, waveCf.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, waveCf.Waves[waveIndex].EnemyWaves));
                        break;
                    }
                case TypeMoveInMatrix.RowMoveForward:
                    {
                        StartCoroutine(RowMoveForward(ListAll, waveCf.Waves[waveIndex].EnemyWaves.Speed2, waveCf.Waves[waveIndex].EnemyWaves.TimeRate));
                        break;
                    }
                case TypeMoveInMatrix.CollMoveLoopPath:
                    {
                        StartCoroutine(CollMoveLoopPath(ListAll, waveCf.Waves[waveIndex].EnemyWaves.Speed2, waveCf.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, waveCf.Waves[waveIndex].EnemyWaves));
                        break;
                    }
            }            



            yield break;
        }
    }

    /// <summary>
    /// Wave Data List
    /// </summary>
    private void LoadWave(WayConfigData _waveCf)
    {
        // Used between waves by CheckEndWave and EndWaveAndLoadLevelEndLess after waveIndex is
        // incremented. It uses the same dispatch as the loaders but has no null check on the
        // config.
        switch (_waveCf.Waves[waveIndex].TypeWave)
        {
            case TypeWaves.Enemy:
                {
                    StartCoroutine(LoadLevelEnemy(_waveCf));
                    typeWaveInLevel = TypeWaveLevel.Enemy;
                    break;
                }

            case TypeWaves.Trap:
                {
                    StartCoroutine(LoadLevelTrap(_waveCf));
                    typeWaveInLevel = TypeWaveLevel.Trap;
                    break;
                }
            case TypeWaves.Bonus:
                {
                    StartCoroutine(LoadLevelGiftBox(_waveCf));
                    typeWaveInLevel = TypeWaveLevel.Gift;
                    break;
                }
            case TypeWaves.SpawnE:
                {
                    StartCoroutine(LoadLevelSpawnEnemy(_waveCf));
                    typeWaveInLevel = TypeWaveLevel.SpawnE;
                    break;
                }
        }
    }

    #endregion 

    #region Enemy

    /// <summary>
    /// Start move again
    /// </summary>
    private IEnumerator MoveAgain()
    {
        // Waits 2 seconds after revival, then restarts the current Classic wave's formation
        // movement with the same settings LoadLevelEnemy used; None only logs.
        yield return new WaitForSeconds(2);
        switch (WaveCF.Waves[waveIndex].EnemyWaves.TypeMoveInMatrix)
        {
            case TypeMoveInMatrix.None:
                {
                    Debug.Log("No action!");
                    break;
                }
            case TypeMoveInMatrix.ChangePositionEnemy:
                {
                    StartCoroutine(ChangePos(ListAll, WaveCF.Waves[waveIndex].EnemyWaves.Speed2, WaveCF.Waves[waveIndex].EnemyWaves.TimeRate));
                    break;
                }
            case TypeMoveInMatrix.EnemyMoveNoLoopPath:
                {
                    StartCoroutine(MovePathNoLoop(ListAll, WaveCF.Waves[waveIndex].EnemyWaves.Speed2, WaveCF.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, WaveCF.Waves[waveIndex].EnemyWaves));
                    break;
                }
            case TypeMoveInMatrix.EnemyMoveLoopPath:
                {
                    StartCoroutine(MovePathLoop(ListAll, WaveCF.Waves[waveIndex].EnemyWaves.Speed2, WaveCF.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, WaveCF.Waves[waveIndex].EnemyWaves));
                    break;
                }
            case TypeMoveInMatrix.CollMoveNoLoopPath:
                {
                    StartCoroutine(CollMoveNoLoopPath(ListAll, WaveCF.Waves[waveIndex].EnemyWaves.Speed2, WaveCF.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, WaveCF.Waves[waveIndex].EnemyWaves));
                    break;
                }
            case TypeMoveInMatrix.RowMoveNoLoopPath:
                {
                    StartCoroutine(RowMoveNoLoopPath(ListAll, WaveCF.Waves[waveIndex].EnemyWaves.Speed2, WaveCF.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, WaveCF.Waves[waveIndex].EnemyWaves));
                    break;
                }
            case TypeMoveInMatrix.RowMoveLoopPath:
                {
                    StartCoroutine(RowMoveLoopPath(ListAll, WaveCF.Waves[waveIndex].EnemyWaves.Speed2, WaveCF.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, WaveCF.Waves[waveIndex].EnemyWaves));
                    break;
                }
            case TypeMoveInMatrix.RowMoveForward:
                {
                    StartCoroutine(RowMoveForward(ListAll, WaveCF.Waves[waveIndex].EnemyWaves.Speed2, WaveCF.Waves[waveIndex].EnemyWaves.TimeRate));
                    break;
                }
            case TypeMoveInMatrix.CollMoveLoopPath:
                {
                    StartCoroutine(CollMoveLoopPath(ListAll, WaveCF.Waves[waveIndex].EnemyWaves.Speed2, WaveCF.Waves[waveIndex].EnemyWaves.TimeRate, PathsResources, WaveCF.Waves[waveIndex].EnemyWaves));
                    break;
                }
        }
    }

    /// <summary>
    /// Change pos enemy
    /// </summary>
    private IEnumerator ChangePos(List<GameObject> _list, float _speed, float _timeRate)
    {
        // Swaps the positions of two random enemies every _timeRate seconds, and ends once the
        // list has 2 or fewer entries.
        while (true)
        {
            if (_list.Count > 2)
            {
                int id1 = Random.Range(0, _list.Count);
                int id2 = Random.Range(0, _list.Count);
                // When both random indices are equal, this tick does nothing.
                if (id1 != id2)
                {
                    var obj1 = _list[id1].GetComponent<Enemy>();
                    var obj2 = _list[id2].GetComponent<Enemy>();
                    // isRunning skips an enemy that is still moving; each 1 second local move
                    // clears its own flag when it completes.
                    if (!obj1.isRunning && !obj2.isRunning)
                    {
                        obj1.isRunning = true;
                        obj1.transform.DOLocalMove(obj2.transform.localPosition, 1f).OnComplete(() => obj1.isRunning = false);
                        obj2.isRunning = true;
                        obj2.transform.DOLocalMove(obj1.transform.localPosition, 1f).OnComplete(() => obj2.isRunning = false);
                    }
                }
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(_timeRate);
        }
    }

    /// <summary>
    /// move path no loop
    /// </summary>
    private IEnumerator MovePathNoLoop(List<GameObject> _list, float _speed, float _timeRate, PathController _path, WaveEnemyInfos _wave)
    {
        // Sends one random enemy at a time along a path and back, every _timeRate seconds. i only
        // paces the loop and wraps to 0, so the loop lasts until the list has at most one entry.
        var i = 0;
        while (i < _list.Count - 1)
        {
            // Random.Range with ints excludes the upper bound, so this picks from 1 to Count - 2;
            // with 5 enemies that is index 1, 2 or 3.
            int id1 = Random.Range(1, _list.Count - 1);
            var _enemyScrip = _list[id1].GetComponent<Enemy>();
            if (!_enemyScrip.isRunning)
            {
                _enemyScrip.isRunning = true;
                var currPos = _enemyScrip.transform.localPosition;

                // Paths[1] is replaced in both branches below, by a random path from index 1 to
                // Paths.Count - 2 or by the wave's IndexPath. The random branch reads the
                // PathsResources field, which every caller in this class passes as _path.
                List<Vector3> _point = _path.Paths[1].Points;
                if (_wave.RandomPath)
                {
                    _point = PathsResources.Paths[Random.Range(1, PathsResources.Paths.Count - 1)].Points;
                }
                else
                {
                     _point = _path.Paths[_wave.IndexPath].Points;
                }

                // Speed-based Catmull-Rom path in the XY plane; when it completes, the enemy
                // returns in 1 second to the position saved before the move and is released.
                _enemyScrip.transform.DOLocalPath(_point.ToArray(), _speed, PathType.CatmullRom, PathMode.TopDown2D).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(() =>
                {
                    _enemyScrip.transform.DOLocalMove(currPos, 1f).OnComplete(() => _enemyScrip.isRunning = false);
                });
            }


            yield return new WaitForSeconds(_timeRate);
            i++;
            if (i >= _list.Count - 1)
            {
                i = 0;
            }
        }
    }

    /// <summary>
    /// move path loop
    /// </summary>
    private IEnumerator MovePathLoop(List<GameObject> _list, float _speed, float _timeRate, PathController _path, WaveEnemyInfos _wave)
    {
        var i = 0;
        while (i < _list.Count - 1)
        {
            // Unlike the non-looping version, any index from 0 to Count - 1 can be picked.
            int id1 = Random.Range(0, _list.Count);
            var _enemyScrip = _list[id1].GetComponent<Enemy>();
            if (!_enemyScrip.isRunning)
            {
                _enemyScrip.isRunning = true;

                List<Vector3> _point = _path.Paths[1].Points;
                if (_wave.RandomPath)
                {
                    _point = PathsResources.Paths[Random.Range(1, PathsResources.Paths.Count - 1)].Points;
                }
                else
                {
                    _point = _path.Paths[_wave.IndexPath].Points;
                }
                // The path yoyos forever, so the tween does not complete and the enemy keeps
                // isRunning set; nothing in this method clears it.
                _enemyScrip.transform.DOLocalPath(_point.ToArray(), _speed, PathType.CatmullRom, PathMode.TopDown2D).SetSpeedBased(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).OnComplete(() =>
                {

                });
            }


            yield return new WaitForSeconds(_timeRate);
            i++;
            if (i >= _list.Count - 1)
            {
                i = 0;
            }
        }
    }

    /// <summary>
    /// Move Follow Row No Loop Path
    /// </summary>
    private IEnumerator RowMoveNoLoopPath(List<GameObject> _list, float _speed, float _timeRate, PathController _path, WaveEnemyInfos _wave)
    {
        // ListIndex records rows already sent. Each pass picks an unused row from 0 to 5, and the
        // coroutine ends once 5 rows have gone.
        List<int> ListIndex = new List<int>();
        while (true)
        {
            if (_list.Count > 2)
            {
                int id1 = 0;
                while (true)
                {
                    // With 5 rows recorded, the coroutine ends before choosing a sixth row.
                    if (ListIndex.Count == 5)
                    {
                        yield break;
                    }
                    else
                    {
                        id1 = Random.Range(0, 6);
                        if (!ListIndex.Contains(id1))
                        {
                            ListIndex.Add(id1);
                            break;
                        }
                    }
                }

                List<Vector3> _point = _path.Paths[1].Points;
                if (_wave.RandomPath)
                {
                    _point = PathsResources.Paths[Random.Range(1, PathsResources.Paths.Count - 1)].Points;
                }
                else
                {
                    _point = _path.Paths[_wave.IndexPath].Points;
                }

                for (var i = 0; i < _list.Count; i++)
                {
                    // Rows are matched by exact world Y equal to the row number, so only enemies
                    // standing at heights 0 to 5 exactly are moved.
                    if (_list[i].transform.position.y == id1)
                    {
                        var _enemyScrip = _list[i].GetComponent<Enemy>();
                        var posOld = _enemyScrip.transform.localPosition;
                        _enemyScrip.transform.DOLocalPath(_point.ToArray(), _speed, PathType.CatmullRom, PathMode.TopDown2D).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            _enemyScrip.transform.DOLocalMove(posOld, 1f).OnComplete(() => _enemyScrip.isRunning = false);
                        });
                    }
                    // This 0.5 second wait runs for every list entry, matched or not, so a pass
                    // over 20 enemies takes 10 seconds.
                    yield return new WaitForSeconds(.5f);
                }
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(_timeRate);
        }
    }

    /// <summary>
    /// Move Follow Forward Row
    /// </summary>
    private IEnumerator RowMoveForward(List<GameObject> _list, float _speed, float _timeRate)
    {
        // Like the row path move, but a row drops to local Y -5 and comes back. ListIndex is
        // cleared after all 6 rows have gone, so it keeps cycling until the list has 2 or fewer
        // entries.
        List<int> ListIndex = new List<int>();
        float _posY = -5;
        while (true)
        {
            if (_list.Count > 2)
            {
                int id1 = 0;
                while (true)
                {
                    // Once rows 0 to 5 have all been used, the record is cleared and a new cycle
                    // begins.
                    if (ListIndex.Count == 6)
                    {
                        ListIndex.Clear();
                    }

                    id1 = Random.Range(0, 6);
                    if (!ListIndex.Contains(id1))
                    {
                        ListIndex.Add(id1);
                        break;
                    }
                }

                for (var i = 0; i < _list.Count; i++)
                {
                    if (_list[i].transform.position.y == id1)
                    {
                        var _enemyScrip = _list[i].GetComponent<Enemy>();
                        if (!_enemyScrip.isRunning)
                        {
                            _enemyScrip.isRunning = true;
                            var posOld = _enemyScrip.transform.localPosition;
                            // A 1 second drop to local Y -5, then a speed-based OutSine return to
                            // the saved position, which releases isRunning.
                            _enemyScrip.transform.DOLocalMoveY(_posY, 1f).OnComplete(() =>
                            {
                                _enemyScrip.transform.DOLocalMove(posOld, _speed).SetSpeedBased(true).SetEase(Ease.OutSine).OnComplete(() => _enemyScrip.isRunning = false); ;
                            });

                        }

                        // Here the 0.5 second wait follows matched enemies only.
                        yield return new WaitForSeconds(.5f);
                    }
                }
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(_timeRate);
        }
    }

    /// <summary>
    /// Move Follow Coll No Loop Path
    /// </summary>
    private IEnumerator CollMoveNoLoopPath(List<GameObject> _list, float _speed, float _timeRate, PathController _path, WaveEnemyInfos _wave)
    {
        // Column version of the row path move: columns are x values from -3 to 2, and at most 5 of
        // the 6 are sent before the coroutine ends.
        List<int> ListIndex = new List<int>();
        while (true)
        {
            if (_list.Count > 2)
            {
                int id1 = 0;
                while (true)
                {
                    if (ListIndex.Count == 5)
                    {
                        yield break;
                    }
                    else
                    {
                        // Random.Range(-3, 3) yields -3 to 2.
                        id1 = Random.Range(-3, 3);

                        if (!ListIndex.Contains(id1))
                        {
                            ListIndex.Add(id1);
                            break;
                        }
                    }
                }

                List<Vector3> _point = _path.Paths[1].Points;
                if (_wave.RandomPath)
                {
                    _point = PathsResources.Paths[Random.Range(1, PathsResources.Paths.Count - 1)].Points;
                }
                else
                {
                    _point = _path.Paths[_wave.IndexPath].Points;
                }

                for (var i = 0; i < _list.Count; i++)
                {
                    // An enemy belongs to column id1 when its local X lies strictly between id1 -
                    // 0.35 and id1 + 0.2; for column 1 that is 0.65 to 1.2.
                    if (_list[i].transform.localPosition.x > id1 - 0.35f && _list[i].transform.localPosition.x < id1 + 0.2f)
                    {
                        var _enemyScrip = _list[i].transform.GetComponent<Enemy>();

                        if (!_enemyScrip.isRunning)
                        {

                            _enemyScrip.isRunning = true;
                            var posOld = _enemyScrip.transform.localPosition;
                            _enemyScrip.transform.DOLocalPath(_point.ToArray(), _speed, PathType.CatmullRom, PathMode.TopDown2D).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                _enemyScrip.transform.DOLocalMove(posOld, 1f).OnComplete(() => _enemyScrip.isRunning = false);
                            });
                        }

                        yield return new WaitForSeconds(.5f);
                    }
                }
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(_timeRate);
        }
    }

    /// <summary>
    /// Move Follow Row Loop Path
    /// </summary>
    private IEnumerator RowMoveLoopPath(List<GameObject> _list, float _speed, float _timeRate, PathController _path, WaveEnemyInfos _wave)
    {
        // Looping row move: it matches rows on local Y rather than world Y, and enemies yoyo along
        // the path forever once sent.
        List<int> ListIndex = new List<int>();
        while (true)
        {
            if (_list.Count > 2)
            {
                int id1 = 0;
                while (true)
                {
                    if (ListIndex.Count == 5)
                    {
                        yield break;
                    }
                    else
                    {
                        id1 = Random.Range(0, 6);
                        if (!ListIndex.Contains(id1))
                        {
                            ListIndex.Add(id1);
                            break;
                        }
                    }
                }

                List<Vector3> _point = _path.Paths[1].Points;
                if (_wave.RandomPath)
                {
                    _point = PathsResources.Paths[Random.Range(1, PathsResources.Paths.Count - 1)].Points;
                }
                else
                {
                    _point = _path.Paths[_wave.IndexPath].Points;
                }
                
                for (var i = 0; i < _list.Count; i++)
                {
                    // Exact equality again, so only enemies at local heights 0 to 5 exactly are
                    // picked.
                    if (_list[i].transform.localPosition.y == id1)
                    {
                        var _enemyScrip = _list[i].transform.GetComponent<Enemy>();
                        if (!_enemyScrip.isRunning)
                        {

                            _enemyScrip.isRunning = true;
                            _enemyScrip.transform.DOLocalPath(_point.ToArray(), _speed, PathType.CatmullRom, PathMode.TopDown2D).SetSpeedBased(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                        }

                        yield return new WaitForSeconds(.5f);
                    }
                }
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(_timeRate);
        }
    }

    /// <summary>
    /// Move Follow Coll Loop Path
    /// </summary>
    private IEnumerator CollMoveLoopPath(List<GameObject> _list, float _speed, float _timeRate, PathController _path, WaveEnemyInfos _wave)
    {
        // Looping column move, using the same column window as CollMoveNoLoopPath.
        List<int> ListIndex = new List<int>();
        while (true)
        {
            if (_list.Count > 2)
            {
                int id1 = 0;
                while (true)
                {
                    if (ListIndex.Count == 5)
                    {
                        yield break;
                    }
                    else
                    {
                        id1 = Random.Range(-3, 3);
                        if (!ListIndex.Contains(id1))
                        {
                            ListIndex.Add(id1);
                            break;
                        }
                    }
                }

                List<Vector3> _point = _path.Paths[1].Points;
                if (_wave.RandomPath)
                {
                    _point = PathsResources.Paths[Random.Range(1, PathsResources.Paths.Count - 1)].Points;
                }
                else
                {
                    _point = _path.Paths[_wave.IndexPath].Points;
                }

                for (var i = 0; i < _list.Count; i++)
                {
                    if (_list[i].transform.localPosition.x > id1 - 0.35f && _list[i].transform.localPosition.x < id1 + 0.2f)
                    {
                        var _enemyScrip = _list[i].transform.GetComponent<Enemy>();
                        if (!_enemyScrip.isRunning)
                        {

                            _enemyScrip.isRunning = true;
                            _enemyScrip.transform.DOLocalPath(_point.ToArray(), _speed, PathType.CatmullRom, PathMode.TopDown2D).SetSpeedBased(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                        }

                        yield return new WaitForSeconds(.5f);
                    }
                }
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(_timeRate);
        }
    }

    #endregion

    /// <summary>
    /// Restart, game over and map events all stop every coroutine and despawn all five pools.
    /// </summary>
    private void OnRestart() 
    {
        StopAllCoroutines();
        DespawanAllObject();
    }

    private void OnGameOver()
    {
        StopAllCoroutines();
        DespawanAllObject();
    }

    /// <summary>
    /// Level completion leaves the Effect and Enemy pools in place and despawns only bullets,
    /// others and items.
    /// </summary>
    private void OnLevelComplete()
    {
        StopAllCoroutines();
        DespawanAllObject2();
    }
    
    private void OnMap(int _index)
    {
        StopAllCoroutines();
        DespawanAllObject();
    }

    /// <summary>
    /// Despawn all Object
    /// </summary>
    private void DespawanAllObject()
    {
        // Empties the Effect, Bullet, Enemy, Others and Item pools.
        PoolManagerController.Effect.DespawnAll();
        PoolManagerController.Bullet.DespawnAll();
        PoolManagerController.Enemy.DespawnAll();
        PoolManagerController.Others.DespawnAll();
        PoolManagerController.Item.DespawnAll();
    }

    private void DespawanAllObject2()
    {
        PoolManagerController.Bullet.DespawnAll();
        PoolManagerController.Others.DespawnAll();
        PoolManagerController.Item.DespawnAll();
    }

    /// <summary>
    /// Start enemy attack
    /// </summary>
    private void StartEnemyAttack(WaveEnemyInfos _wave, EnemyController _enemyControll)
    {
        // Guarded by the counter, so a cleared wave, or a revival after clearing, starts no
        // attacks. Both the controller's StartAttack event and OnPlayerRevive call it, and each
        // call overwrites the stored handles.
        if (totalEnemyOfWay > 0)
        {
            coroutineE2 = StartCoroutine(_enemyControll.Enemy2Attack(_wave, _enemyControll.ListEnemy2));
            coroutineE3 = StartCoroutine(_enemyControll.Enemy3Attack(_wave, _enemyControll.ListEnemy3));
            coroutineE4 = StartCoroutine(_enemyControll.Enemy4Attack(_wave, _enemyControll.ListEnemy4));
            coroutineE5 = StartCoroutine(_enemyControll.Enemy5Attack(_wave, _enemyControll.ListEnemy5));
            coroutineE6 = StartCoroutine(_enemyControll.Enemy6Attack(_wave, _enemyControll.ListEnemy6));
            coroutineE10 = StartCoroutine(_enemyControll.Enemy10Attack(_wave, _enemyControll.ListEnemy10));
        }
    }

    private void OnDestroy()
    {
        // The handlers are set only in Start, so an object destroyed before Start registered
        // nothing and removes nothing.
        if (onEnemyDieHandler == null)
            return;
        // RemoveListener is given the same delegate instances that Start registered.
        EventDispatcher.Instance.RemoveListener(EventID.OnEnemyDie, onEnemyDieHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerDie, onPlayerDieHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerRevival, onPlayerRevivalHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnStartGame, onStartGameHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnLevelComplete, onLevelCompleteHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
    }
}
