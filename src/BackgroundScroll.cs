/*
 * Scrolls a mesh's texture upward once the game reaches the ready state, with game events setting
 * the speed: ready and restart set it to 1.5, and start game eases it down to 0.25.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundScroll : MonoBehaviour
{
    [SerializeField] MeshRenderer Mesh;
    [SerializeField] float Speed;
    bool isStartGame;
    Vector2 VectorScroll;
    private System.Action<object> onReadyHandler;
    private System.Action<object> onStartGameHandler;
    private System.Action<object> onRestartHandler;
    private System.Action<object> onUIHandler;

    private void Start()
    {
        onReadyHandler = (param) => OnReady();
        EventDispatcher.Instance.RegisterListener(EventID.OnReady, onReadyHandler);
        onStartGameHandler = (param) => OnStartGame();
        EventDispatcher.Instance.RegisterListener(EventID.OnStartGame, onStartGameHandler);
        onRestartHandler = (param) => OnRestart();
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, onRestartHandler);
        onUIHandler = (param) => OnMap((int)param);
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, onUIHandler);
    }

    /// <summary>
    /// Resets the offset on each enable so a reused background starts at the top of its texture.
    /// </summary>
    private void OnEnable()
    {
        Mesh.material.mainTextureOffset = Vector2.zero;
    }

    private void Update()
    {
        ScrollBackground();
    }

    void OnRestart()
    {
        Speed = 1.5f;
    }
    void OnReady()
    {
        Speed = 1.5f;
        isStartGame = true;
    }
    private void OnStartGame()
    {
        // Tweens linearly from whatever Speed is now to 0.25 over 3 seconds.
        DOTween.To(value => { Speed = value; }, Speed, 0.25f, 3).SetEase(Ease.Linear);
    }
    void OnGameOver()
    {
    }
    void OnMap(int _index)
    {
        if (_index == 8 || _index ==4)
        {
            OnGameOver();
        }
    }

    void ScrollBackground()
    {
        if (isStartGame)
        {
            // The offset grows by deltaTime × Speed on y; at 60 fps and Speed 1.5 that is 0.025
            // per frame.
            Mesh.material.mainTextureOffset += Time.deltaTime * Vector2.up * Speed;
            // Rebuilds the offset with x zeroed, keeping only vertical movement.
            VectorScroll.x = 0;
            VectorScroll.y = Mesh.material.mainTextureOffset.y;
            Mesh.material.mainTextureOffset = VectorScroll;
        }
        
    }


    private void OnDestroy()
    {
        if (onReadyHandler == null)
            return;
        EventDispatcher.Instance.RemoveListener(EventID.OnReady, onReadyHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnUI, onUIHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnStartGame, onStartGameHandler);
        EventDispatcher.Instance.RemoveListener(EventID.OnRestart, onRestartHandler);
    }
}
