/*
 * Exposes prefab and UI arrays through a static Instance that every Awake overwrites, so the copy
 * that awakes last wins.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager Instance;
    public GameObject[] ArrPlayer;
    public GameObject[] ArrDrones;
    public GameObject[] ArrPlayerUI;
    public GameObject[] ArrDroneUI;
    public GameObject[] ArrBoss;
    public GameObject IconBoss;
    private void Awake()
    {
        Instance = this;
    }
}
