/*
 * Spawns and manages the player's selected drone in response to game events. OnSelectDrones spawns
 * the chosen prefab and records its ID, which OnRestart reuses to respawn the same drone.
 * OnStartGame grows the drone to this spawner's own scale, OnUI moves it back to the default
 * position, and OnGameOver returns it to the pool.
 */
using DG.Tweening;
using UnityEngine;

public class SpawnDrone : MonoBehaviour
{
    private Vector3 defaulScale;
    private GameObject Drone;
    private Drone DroneScript;
    private int IDDroneSelect;
    private System.Action<object> onSelectDroneHandler;
    private System.Action<object> onGameOverHandler;
    private System.Action<object> onRestartHandler;
    private System.Action<object> onUIHandler;
    private System.Action<object> onStartGameHandler;
    private void Awake()
    {
        // This object's initial scale is the size the drone tweens to when a game starts.
        defaulScale = this.transform.localScale;
    }
    // Use this for initialization
    void Start()
    {
        onSelectDroneHandler = (param) => OnSelectDrones((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnSelectDrone, onSelectDroneHandler);
        onGameOverHandler = (param) => GameOver();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onGameOverHandler);
        onRestartHandler = (param) => OnRestart();
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
        onUIHandler = (param) => OnUI((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
        onStartGameHandler = (param) => OnStartGame();
        EventDispatcher.Instance.RegisterListener(EventID.OnStartGame, onStartGameHandler);
    }

    void OnUI(int _index)
    {
        if (Drone != null)
        {
            Drone.transform.position = Vector3Manager.Instance.DEFAULTPOSITIONDRONE;
        }
    }
    void OnRestart()
    {
        if (Drone != null && Drone.activeInHierarchy)
        {
            PoolManagerController.Drone.Despawn(Drone.transform);
        }
        // Respawns the last selected drone off screen at y -8, and Drone.Update then moves it from
        // there to the player.
        Drone = PoolManagerController.Drone.Spawn(DataManager.Instance.ArrDrones[IDDroneSelect], Vector3.down * 8, Quaternion.identity).gameObject;

    }
    void GameOver()
    {
        // Checks the pool so that a drone already despawned is not despawned again.
        if (Drone != null && PoolManagerController.Drone.IsSpawned(Drone.transform))
        {
            PoolManagerController.Drone.Despawn(Drone.transform);
        }
    }
    void OnStartGame()
    {
        if(Drone != null)
        {
            Drone.transform.DOScale(defaulScale, 0.5f);
        }
    }

    //Chọn máy bay drone từ UI
    void OnSelectDrones(int idDrone)
    {
        IDDroneSelect = idDrone;
        Drone = PoolManagerController.Drone.Spawn(DataManager.Instance.ArrDrones[idDrone], Vector3Manager.Instance.DEFAULTPOSITIONDRONE, Quaternion.identity).gameObject;
        // Drones start at ScaleDrone while in the menu and reach full size through OnStartGame.
        this.Drone.transform.localScale = Vector3Manager.Instance.ScaleDrone;
        DroneScript = Drone.GetComponent<Drone>();
        // Drone.Update reads IDDrone, and the drone with ID 6 snaps to the player instead of
        // trailing it.
        DroneScript.IDDrone = IDDroneSelect;

        if (idDrone == 6)
        {
            // Drone 6 is parked off screen instead of at the default position.
            Drone.transform.position = Vector3.down * 8;
        }
    }

    void OnDestroy()
    {
        // Null means Start never ran, so no listeners are registered.
        if (onSelectDroneHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnSelectDrone, onSelectDroneHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onGameOverHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnStartGame, onStartGameHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
    }
}
