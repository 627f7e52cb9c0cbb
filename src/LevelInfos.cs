/*
 * Serializable record of one level's coins, scores, clear time and open flag.
 */
using System;

[System.Serializable]
public class LevelInfos
{
    public string Level;
    public int Coin;
    public int Score;
    public int HightScore;
    public float TimeClear;
    public bool IsOpen;
}
