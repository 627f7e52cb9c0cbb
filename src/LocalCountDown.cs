/*
 * A countdown against the local clock, used for the free jackpot spin. StartCountDown(true)
 * starts Duration seconds again; the end time is kept in PlayerPrefs as DateTime ticks, so the
 * countdown goes on across restarts. While it runs, OnTick fires every second; at the end Done
 * becomes true and OnComplete and OnStateChanged fire. With nothing saved it is done.
 */
using System;
using UnityEngine;

public class LocalCountDown : MonoBehaviour
{
    /// <summary>
    /// Length of a countdown in seconds (3 hours).
    /// </summary>
    public float Duration = 10800f;
    /// <summary>
    /// PlayerPrefs key of the saved end time.
    /// </summary>
    public string Key = "LocalCountDown";

    public event Action OnTick;
    public event Action OnComplete;
    public event Action OnStateChanged;

    public bool Done
    {
        get
        {
            Load();
            return _done;
        }
    }

    private bool _loaded;
    private bool _done;
    /// <summary>
    /// The end, in Time.unscaledTime, so the count goes on with the game's frames.
    /// </summary>
    private float _endTime;
    private float _nextTick;

    float Remaining
    {
        get { return Math.Max(0f, _endTime - Time.unscaledTime); }
    }

    /// <summary>
    /// The time left as "hh:mm:ss".
    /// </summary>
    public string GetTime()
    {
        Load();
        TimeSpan left = TimeSpan.FromSeconds(Math.Ceiling(Remaining));
        return string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
    }

    /// <summary>
    /// reset: a new countdown of Duration seconds; otherwise the saved one goes on.
    /// </summary>
    public void StartCountDown(bool reset)
    {
        Load();
        bool wasDone = _done;
        if (reset)
        {
            _endTime = Time.unscaledTime + Duration;
        }
        else
        {
            _loaded = false;
            Load();
        }
        _done = Remaining <= 0f;
        _nextTick = Time.unscaledTime + 1f;
        Save();
        if (_done != wasDone)
        {
            OnStateChanged?.Invoke();
        }
        if (!_done)
        {
            OnTick?.Invoke();
        }
    }

    void Update()
    {
        Load();
        if (_done)
        {
            return;
        }
        if (Remaining <= 0f)
        {
            _done = true;
            Save();
            OnComplete?.Invoke();
            OnStateChanged?.Invoke();
        }
        else if (Time.unscaledTime >= _nextTick)
        {
            _nextTick = Time.unscaledTime + 1f;
            Save();
            OnTick?.Invoke();
        }
    }

    void OnDisable()
    {
        if (_loaded)
        {
            Save();
        }
    }

    /// <summary>
    /// Reads the saved end time once.
    /// </summary>
    void Load()
    {
        if (_loaded)
        {
            return;
        }
        _loaded = true;
        float left = 0f;
        long ticks;
        if (long.TryParse(PlayerPrefs.GetString(Key), out ticks))
        {
            left = (float)(new DateTime(ticks) - DateTime.Now).TotalSeconds;
        }
        _endTime = Time.unscaledTime + Math.Max(0f, left);
        _done = left <= 0f;
        _nextTick = Time.unscaledTime + 1f;
    }

    void Save()
    {
        PlayerPrefs.SetString(Key, DateTime.Now.AddSeconds(Remaining).Ticks.ToString());
    }
}
