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
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerRevival, (param) => OnPlayerRevival());
        EventDispatcher.Instance.RegisterListener(EventID.OnReady, (param) => OnReady());
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) => OnRestart());
        EventDispatcher.Instance.RegisterListener(EventID.OnPlayerDie, (param) => OnPlayerDie());
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => OnUI((int)param));
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, (param) => OnGameOver());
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
        if (PlayerScript.typePlayer == TypePlayer.S6)
        {
            OnGameOver();
        }
        PlayerScript.TouchFirt = 0;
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
            Player.transform.position = Vector3.down * 8;
            Player.transform.rotation = Quaternion.identity;
            
            StartCoroutine(MoveInit(0.5f));
        }
    }


    System.Collections.IEnumerator MoveInit(float second)
    {
        yield return new WaitForSeconds(second);
        MoveInit();
    }
    void MoveInit()
    {
        if(Player != null)
        {
            Player.transform.DOMove(Vector3.down * 3.5f, 0.4f).OnComplete(() =>
            {
                PlayerScript.isControll = true;
                GameManager.Instance.GameStates = GameState.Playing;
            });
        }
    }

    private void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerRevival, (param) => OnPlayerRevival());
        EventDispatcher.Instance.RemoveListener(EventID.OnReady, (param) => OnReady());
        EventDispatcher.Instance.RemoveListener(EventID.OnPlayerDie, (param) => OnPlayerDie());
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, (param) => OnUI((int)param));
    }
}
