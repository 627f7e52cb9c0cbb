using UnityEngine;

public class B7_Skill2 : MonoBehaviour
{
    public float Speed;
    // Use this for initialization
    void Start()
    {
        EventDispatcher.Instance.RegisterListener(EventID.OnGameOver, (param) => OnGameOver());
        EventDispatcher.Instance.RegisterListener(EventID.OnRestart, (param) => OnGameOver());
        EventDispatcher.Instance.RegisterListener(EventID.OnUI, (param) => OnUI((int)param));
    }

    void OnUI(int index)
    {
        OnGameOver();
    }

    void OnGameOver()
    {
        if (PoolManagerController.Bullet.IsSpawned(transform))
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * Speed * Time.deltaTime);
        DestroyBullet();
    }

    void DestroyBullet()
    {
        if(transform.position.y < -7)
        {
            PoolManagerController.Bullet.Despawn(transform);
        }
    }
}
