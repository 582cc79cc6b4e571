/*
 * Tracks the elapsed level time and the death count, keeps the screen awake, and forwards reset
 * requests to ResetManager.
 */
using UnityEngine;
using Game;

public class LevelManager : MonoBehaviour
{
    float levelTime;
    int deathCount = 0;

    public bool StopLevelUpdate {get; set;}
    public bool IsInReplay { get; set; }

    public float LevelTime {
        get { return levelTime; }
    }

    public int DeathCount {
        get{ return deathCount; }
        set{ deathCount = value; }
    }

    void Start()
    {
        // Keep display ON
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void OnDestroy()
    {
        // Clears ResetManager's registered resettables when this level object is destroyed.
        ResetManager.GetInstance().Clear();
        IsInReplay = false;
    }

    void Update()
    {
        if (!StopLevelUpdate)
        {
            // Adds frame time only while StopLevelUpdate is false, so paused spans are not
            // counted.
            levelTime += Time.deltaTime;
        }
    }

    public void ResetTime()
    {
        levelTime = 0f;
    }

    public void ResetLevel()
    {
        ResetManager.GetInstance().Reset();
    }
}
