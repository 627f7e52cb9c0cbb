/*
 * Keeps a static instance and, once OnStartGame fires, sways its transform between world X -0.2
 * and +0.2. It uses 3-second eased legs that repeat until an OnUI event kills the tween.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Intance;

    public Enemy[] listEnemy;
    public GameObject[] ListBalloon;

    public GameObject DangerObj;
    public GameObject SafeObj;

    private float disMove;

    private void Awake()
    {
        Intance = this;
        disMove = 0.2f;
    }

    // Use this for initialization
    void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => OnMap((int)param));
        EventDispatcher.Instance.RegisterListener(EventID.OnStartGame, (param) => OnStartGame());
    }

    private void OnStartGame()
    {
        Move(true);
    }

    private void Move(bool left = false)
    {
        // DOMoveX targets an absolute world X, not an offset. Each leg's OnComplete starts the
        // opposite leg, so the motion repeats indefinitely.
        transform.DOMoveX(left ? -disMove : disMove, 3f)
           .SetEase(Ease.OutQuad)
           .OnComplete(() =>
           {
               Move(!left);
           });
    }
    private void OnMap(int _index)
    {
        // Kills the sway. Nothing restarts it until the next OnStartGame.
        transform.DOKill();
    }
}
