/*
 * Drives a drone whose bullet depends on the player's ship type. Attack picks one entry of
 * BulletManager.ListBulletD1 by TypePlayer, reads its first FireRate value and starts a firing
 * coroutine, first stopping any earlier one held in crtAttack. Type S4 fires laser beams that are
 * instantiated as children of the drone instead of pooled bullets. OnEnable therefore stops all
 * coroutines and deactivates the drone's direct children, which also hides beams still parented
 * there. The S4 loop ends once the player object is inactive or isFire is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class D1 : Drone
{
    public override void OnEnable()
    {
        base.OnEnable();
        // xử lý đạn laze
        StopAllCoroutines();
        // Iterating a Transform visits only its direct children; deeper objects are hidden along
        // with their parent.
        foreach(Transform comp in transform)
        {
            comp.gameObject.SetActive(false);
        }
    }
    public override void Attack()
    {
        base.Attack();
        // bắn đạn thường
        SwitchBullet(PlayerControll.typePlayer);
    }
    void SwitchBullet(TypePlayer _type)
    {
        // Stopping the previous loop keeps repeated Attack calls from running two firing
        // coroutines at once.
        if(crtAttack!= null)
        {
            StopCoroutine(crtAttack);
        }
        // S1 to S6 map to entries 0 to 5. Each entry must carry Bullet1 or a subclass, except
        // S4's, which must carry LaserBeam; otherwise GetComponent returns null and reading the
        // config throws.
        switch (_type) // player đang là S nào
        {
            case TypePlayer.S1:
                FireRate = BulletManager.Instance.ListBulletD1[0].GetComponent<Bullet1>().BulletConfig.FireRate[0];
                // wfsFire is rebuilt whenever the type is switched. The S4 branch leaves it
                // untouched because Fire4 builds its own wait from the rate passed to it.
                wfsFire = new WaitForSeconds(FireRate);
                // Unity does not start coroutines on an inactive object, hence this check.
                if (gameObject.activeInHierarchy)
                    crtAttack = StartCoroutine(Fire(BulletManager.Instance.ListBulletD1[0]));
                break;
            case TypePlayer.S2:
                FireRate = BulletManager.Instance.ListBulletD1[1].GetComponent<Bullet1>().BulletConfig.FireRate[0];
                wfsFire = new WaitForSeconds(FireRate);
                if (gameObject.activeInHierarchy)
                    crtAttack = StartCoroutine(Fire(BulletManager.Instance.ListBulletD1[1]));
                break;
            case TypePlayer.S3:
                FireRate = BulletManager.Instance.ListBulletD1[2].GetComponent<Bullet1>().BulletConfig.FireRate[0];
                wfsFire = new WaitForSeconds(FireRate);
                if (gameObject.activeInHierarchy)
                    crtAttack = StartCoroutine(Fire(BulletManager.Instance.ListBulletD1[2]));
                break;
            case TypePlayer.S4:
                FireRate = BulletManager.Instance.ListBulletD1[3].GetComponent<LaserBeam>().BulletConfig.FireRate[0];
                if (gameObject.activeInHierarchy)
                    crtAttack = StartCoroutine(Fire4(FireRate));
                break;
            case TypePlayer.S5:
                FireRate = BulletManager.Instance.ListBulletD1[4].GetComponent<Bullet1>().BulletConfig.FireRate[0];
                wfsFire = new WaitForSeconds(FireRate);
                if (gameObject.activeInHierarchy)
                    crtAttack = StartCoroutine(Fire(BulletManager.Instance.ListBulletD1[4]));
                break;
            case TypePlayer.S6:
                FireRate = BulletManager.Instance.ListBulletD1[5].GetComponent<Bullet1>().BulletConfig.FireRate[0];
                wfsFire = new WaitForSeconds(FireRate);
                if (gameObject.activeInHierarchy)
                    crtAttack = StartCoroutine(Fire(BulletManager.Instance.ListBulletD1[5]));
                break;
            default:
                Debug.Log("Not exists Ship");
                break;
        }
    }
    /// <summary>
    /// Bắn liên tiếp bulllet 
    /// </summary>
    IEnumerator Fire4(float _fireRate)
    {
        while (true)
        {
            // Unlike the other drones, this tests whether Player is active rather than its health.
            // Once the test fails the coroutine ends, and only a new Attack restarts it.
            if (Player.activeInHierarchy && isFire)
            {
                CreateBulletLaser(BulletManager.Instance.ListBulletD1[3].GetComponent<LaserBeam>(), 0);
                // A new WaitForSeconds is allocated for every shot, using the rate captured when
                // the loop started.
                yield return new WaitForSeconds(_fireRate);
            }
            else yield break;
        }
    }
    /// <summary>
    /// tạo bulllet ở pos player
    /// </summary>
    void CreateBulletLaser(LaserBeam _laser, float _offsetX)
    {
        Vector3 offsetPos = Vector3.zero;
        offsetPos.x = _offsetX;
        // The beam is instantiated rather than pooled; LaserBeam destroys itself when its scale
        // animation ends. Parenting it to the drone makes the beam follow the drone.
        GameObject _bullet = Instantiate(_laser.gameObject, (PosFire.transform.position + offsetPos), Quaternion.identity);
        _bullet.transform.SetParent(transform);
    }
    
}
