/*
 * Controls the player object and its boost effect through dispatcher events. Awake hides both.
 * OnReady and OnRestart move the player to y = -3.5 and enable control and the Playing state when
 * the move ends. OnUI hides the player, and OnGameOver destroys every TrailRegisterEvent object.
 * Handlers are kept in fields so OnDestroy can remove the same delegate instances it registered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GameObjectManager : MonoBehaviour
{
    public static GameObjectManager Instance;
    private PlayerController PlayerScript;
    public GameObject Fx_bolider;
    public GameObject Player;

    private TrailRegisterEvent[] Trails;
    /// <summary>
    /// The delegates are stored because RemoveListener needs the exact instance passed to
    /// RegisterListener; a new lambda would not compare equal.
    /// </summary>
    private System.Action<object> onPlayerRevivalHandler;
    private System.Action<object> onReadyHandler;
    private System.Action<object> onRestartHandler;
    private System.Action<object> onPlayerDieHandler;
    private System.Action<object> onUIHandler;
    private System.Action<object> onGameOverHandler;
    private void Awake()
    {
        Instance = this;
        Player.SetActive(false);

        PlayerScript = Player.GetComponent<PlayerController>();
        Fx_bolider.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        onPlayerRevivalHandler = (param) => OnPlayerRevival();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerRevival, onPlayerRevivalHandler);
        onReadyHandler = (param) => OnReady();
        EventDispatcher.Instance.RegisterListener(EventID.OnReady, onReadyHandler);
        onRestartHandler = (param) => OnRestart();
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
        onPlayerDieHandler = (param) => OnPlayerDie();
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerDie, onPlayerDieHandler);
        onUIHandler = (param) => OnUI((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
        onGameOverHandler = (param) => OnGameOver();
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, onGameOverHandler);
    }

    void OnPlayerRevival()
    {
        if (Player != null)
        {
            Player.SetActive(true);
            Player.transform.rotation = Quaternion.identity;
        }

    }

    void OnGameOver()
    {
        Trails = FindObjectsOfType<TrailRegisterEvent>();
        if (Trails != null)
        {
            foreach (TrailRegisterEvent trail in Trails) 
            {
                Destroy(trail.gameObject);
            }
        }
    }

    void OnUI(int index)
    {
        Fx_bolider.SetActive(false);
        // For player type S6, OnUI also clears the trails, the same as game over.
        if (PlayerScript.typePlayer == TypePlayer.S6)
        {
            OnGameOver();
        }
        PlayerScript.TouchFirt = 0;
        // The player stays hidden until OnPlayerRevival reactivates it.
        Player.gameObject.SetActive(false);
    }

    void OnPlayerDie()
    {
        if (Player != null)
        {
            Player.transform.rotation = Quaternion.identity;
        }
    }

    void OnReady()
    {
        Fx_bolider.SetActive(true);
        if (Player != null)
        {
            Player.transform.localScale = Vector3Manager.Instance.ScalePlayer;
            PlayerScript.TouchFirt = 0;
        }
        MoveInit();
    }

    void OnRestart()
    {
        if (Player!=null)
        {
            PlayerScript.TouchFirt = 0;
            Player.transform.localScale = Vector3Manager.Instance.ScalePlayer;
            // Places the player at (0, -8, 0) before the delayed entry move.
            Player.transform.position = Vector3.down * 8;
            Player.transform.rotation = Quaternion.identity;
            
            StartCoroutine(MoveInit(0.5f));
        }
    }


    /// <summary>
    /// Waits the given seconds, then runs the entry move.
    /// </summary>
    System.Collections.IEnumerator MoveInit(float second)
    {
        yield return new WaitForSeconds(second);
        MoveInit();
    }
    void MoveInit()
    {
        if(Player != null)
        {
            // Tweens to (0, -3.5, 0) over 0.4 s. Control and the Playing state are set only on
            // completion, so input stays off during the entry.
            Player.transform.DOMove(Vector3.down * 3.5f, 0.4f).OnComplete(() =>
            {
                PlayerScript.isControll = true;
                GameManager.Instance.GameStates = GameState.Playing;
            });
        }
    }

    private void OnDestroy()
    {
        // All handlers are assigned together in Start. If the first is null, Start never ran and
        // nothing was registered.
        if (onPlayerRevivalHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerRevival, onPlayerRevivalHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnReady, onReadyHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerDie, onPlayerDieHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnGameOver, onGameOverHandler);
    }
}
