/*
 * On Awake, builds seven SpawnPool components, each on its own child object, and stores them both
 * in static fields and in a dictionary keyed 0 to 6. Other code can then reach a pool by name or
 * by index, or empty every pool at once.
 */
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PoolManagerController :MonoBehaviour
{
    public static SpawnPool Bullet;
    public static SpawnPool Drone;
    public static SpawnPool Ship;
    public static SpawnPool Item;
    public static SpawnPool Enemy;
    public static SpawnPool Effect;
    public static SpawnPool Others;
    public static Dictionary<int,SpawnPool> Pools;
    private void Awake()
    {
        Inits();
        CreatePools();
        AddListPools();
    }
    private void Inits()
    {
        Pools = new Dictionary<int, SpawnPool>();
    }
    private void CreatePools()
    {
        Bullet      = CreatePool("Bullet");
        Drone       = CreatePool("Drone");
        Ship        = CreatePool("Ship");
        Item        = CreatePool("Item");
        Enemy       = CreatePool("Enemy");
        Effect      = CreatePool("Effect");
        Others      = CreatePool("Others");
    }
    private void AddListPools()
    {
        // Keys must stay contiguous from 0, because ReturnAllPools looks them up by counting from
        // 0 to Count - 1, and a gap would throw a KeyNotFoundException.
        Pools.Add(0, Bullet);
        Pools.Add(1, Drone);
        Pools.Add(2, Ship);
        Pools.Add(3, Item);
        Pools.Add(4, Enemy);
        Pools.Add(5, Effect);
        Pools.Add(6, Others);
    }
    public SpawnPool CreatePool(string groupName)
    {
       GameObject Obj=new GameObject(groupName);
       Obj.transform.parent = this.transform; 
        return Obj.AddComponent<SpawnPool>();
    }
    /// <summary>
    /// Needs Awake to have run first, since Pools is null until Inits assigns it.
    /// </summary>
    public  static void ReturnAllPools()
    {
        for (int i = 0; i < Pools.Count; i++)
        {
           Pools[i].DespawnAll();
        }
    }
}
