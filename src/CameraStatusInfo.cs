/*
 * Runs when the level-end menu is shown. It finds the level manager and the replay timer text,
 * fills in the level time and star count, hides the banner ad, puts the level into replay mode and
 * saves progress. Saving stops level updates and stores the time only when it beats the saved one.
 * It also unlocks the next scene and an optional theme, and logs the time and death count. While
 * the menu is open, Update shows a running clock that restarts whenever the replay runner reports
 * that the player finished.
 */
using System;
using Game;
using Game.Xml;
using UnityEngine;
using UnityEngine.UI;

public class CameraStatusInfo : MonoBehaviour
{
    LevelManager levelManager;
    Text secondsInfo;

    public string UnlockTheme;

    public AdMobPlugin admob;

    public GuiStars Stars;

    float passedTime;

    public Menu LevelEndMenu;
    private MenuManager menuManager;


    void Start()
    {
        this.menuManager = GetComponent<MenuManager>();
        this.LevelEndMenu.OnMenuShown += menu_OnMenuShown;
    }

    private void SaveLevelInfo()
    {
        string nextLevel = LevelGameManager.GetInstance().NextScene;
        levelManager.StopLevelUpdate = true;

        float prevTime = Saves.GetLevelTime(Application.loadedLevelName);
        // A saved time of zero or less counts as none, so a first finish is recorded. A saved 12.4
        // is replaced by a new 11.9.
        if (levelManager.LevelTime < prevTime || prevTime <= 0)
        {
            Level level = LevelGameManager.GetInstance().GetLevelFromScene(Application.loadedLevelName);
            if (level != null)
            {
                Saves.SetLevelTime(Application.loadedLevelName, level.leaderboardId, levelManager.LevelTime);
            }
        }

        if (!StringUtils.isEmpty(nextLevel))
        {
            Saves.SetLevelAvailable(nextLevel, true);
        }

        if (!StringUtils.isEmpty(UnlockTheme))
        {
            Saves.SetThemeAvailable(UnlockTheme, true);
        }

        GoogleAnalyticsV3.getInstance().LogEvent(Application.loadedLevelName, "Level End Time", levelManager.LevelTime.ToString(), 0);
        GoogleAnalyticsV3.getInstance().LogEvent(Application.loadedLevelName, "Level End Tries", levelManager.DeathCount.ToString(), 0);
    }

    private void UpdateInfo()
    {
        GameObject obj = GameObject.Find("LevelTime");
        Text info = obj.GetComponent<UnityEngine.UI.Text>();
        info.text = string.Format("Level time: {0:F2}", levelManager.LevelTime);

        LevelGameManager gameMgr = LevelGameManager.GetInstance();
        int stars = gameMgr.GetStarsForScene(Application.loadedLevelName, this.levelManager.LevelTime, 3);
        Stars.SetStarsCount(stars);
    }

    void menu_OnMenuShown(Menu menu)
    {
        this.menuManager.AskQuitMenu = null;

        levelManager = GameObject.Find("Main Camera").GetComponent<LevelManager>();
        secondsInfo = GameObject.Find("TimeCanvasInfo").GetComponent<Text>();

        // The handler is added on every show, so showing the menu twice subscribes it twice.
        Camera.main.GetComponent<PlayerRecordRunner>().onPlayerFinished += CameraStatusInfo_onPlayerFinished;
        UpdateInfo();
        admob.Hide();
        // While IsInReplay is true, components such as FallingPlatform stop their timers.
        Camera.main.GetComponent<LevelManager>().IsInReplay = true;
        SaveLevelInfo();
    }

    void CameraStatusInfo_onPlayerFinished()
    {
        this.passedTime = 0;
    }

    string FormatTime(float time)
    {
        TimeSpan ts = TimeSpan.FromSeconds(time);
        // For example, 75.5 seconds formats as 00:01:15.500.
        return string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}",
            ts.Hours,
            ts.Minutes,
            ts.Seconds,
            ts.Milliseconds);
    }




    void Update()
    {
        if (LevelEndMenu.IsOpen)
        {
            // The time is shown before deltaTime is added, so the first frame after a reset shows
            // zero.
            secondsInfo.text = FormatTime(passedTime);
            passedTime += Time.deltaTime;
        }
    }

}
