/*
 * Scene singleton holding the prefab and component references that other scripts spawn from, such
 * as ArrBulletEnemy, which DanTuE3 uses.
 */
using UnityEngine;

public class BulletManager : MonoBehaviour
{
    public static BulletManager Instance;
    public GameObject[] ArrBulletEnemy;
    public Bullet1 ArrBullet1Player1;
    public Bullet1[] ArrBullet1Player2;
    public Bullet1 ArrBullet1Player3;
    public Bullet1[] ArrBullet1Player5;
    [Space(10)]
    public LaserBeam[] Bullet_Laser;

    public GameObject[] ListBulletD1;
    public Bullet1 BulletDrone2;
    public Bullet1 BulletDrone3;
    public BulletD6 BullletDrone6;
    public Bullet1 BulletDrone8;
    public BulletD10 BulletDrone10;
    public B1_Skill1 B1Skill1;
    public B3Skill1 B3S1;
    public GameObject BlB2, NamDamL, NamDamR;
    private void Awake()
    {
        // Set in Awake with no duplicate check, so the last BulletManager to wake is the one every
        // caller gets.
        Instance = this;
    }
}
