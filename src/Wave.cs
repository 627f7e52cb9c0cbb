/*
 * Plain pair of counters holding the current wave and the total number of waves.
 */
using UnityEngine;

public class Wave
{
    public int CurrentWave;
    public int TotalWave;

    public Wave()
    {
        CurrentWave = 0;
        TotalWave = 0;
    }

    public Wave(int _curr, int _total)
    {
        CurrentWave = _curr;
        TotalWave = _total;
    }

}
