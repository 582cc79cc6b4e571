/*
 * Level-end menu actions: replaying the scene, showing the current level's Play Games leaderboard
 * (signing in first if needed), returning to the previous scene and going to the next level. Every
 * action logs a Google Analytics event. Next level first shows a Chartboost interstitial. When the
 * ad closes, from build index 5 onward the rate menu appears if Saves allows, and hiding that menu
 * loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
using Game.Xml;
using GooglePlayGames;
using Game;

[RequireComponent(typeof(MenuManager))]
public class CameraReplayMenu : MonoBehaviour
{
    const string LEVEL_RATE_APP = "Level5";

    Button buttonStats;
    public Menu rateMenu;
    private MenuManager menuManager;
    // Use this for initialization
    void Start()
    {
        this.menuManager = GetComponent<MenuManager>();
        // This subscription is what lets the rate menu continue to the next level once it closes.
        this.rateMenu.OnMenuHide += rateMenu_OnMenuHide;
    }

    void rateMenu_OnMenuHide(Menu menu)
    {
        GoNextLevel();
    }

    public void OnReplayClick()
    {
        Application.LoadLevel(Application.loadedLevel);

        GoogleAnalyticsV3.getInstance().LogEvent(Application.loadedLevelName, "Level end menu actions", "Restart Level", 0);
    }

    private void ShowLeaderBoard()
    {
        Level level = LevelGameManager.GetInstance().GetLevelFromScene(Application.loadedLevelName);
        if (level != null)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(level.leaderboardId);
        }
    }
    public void OnStatsClick()
    {
        GoogleAnalyticsV3.getInstance().LogEvent(Application.loadedLevelName, "Level end menu actions", "Show stats on level", 0);
        if (!Social.localUser.authenticated)
        {
            // The leaderboard is requested whether or not sign-in succeeded.
            Social.localUser.Authenticate(success =>
            {
                ShowLeaderBoard();
            });
        }
        else
        {
            ShowLeaderBoard();
        }
    }

    public void OnMenuClick()
    {
        GoogleAnalyticsV3.getInstance().LogEvent(Application.loadedLevelName, "Level end menu actions", "Go main menu", 0);
        menuManager.HideToPreviousScene();
    }

    private void GoNextLevel()
    {
        string level = LevelGameManager.GetInstance().NextScene;
        // With no next scene nothing loads, so the last level stays on this menu.
        if (level != null && level.Length > 0)
        {
            Application.LoadLevel(level);
        }
    }

    public void OnNextLevelClick()
    {
        GoogleAnalyticsV3.getInstance().LogEvent(Application.loadedLevelName, "Level end menu actions", "Load Next Level", 0);
        ChartboostAd.Instance.ShowInterestial(true, CBLocation.LevelComplete, 
            () => 
            {
                // The rate prompt is gated on the build index being 5 or more.
                if (Application.loadedLevel >= 5 && Saves.ShouldAskForRate())
                {
                    menuManager.ShowMenu(rateMenu);
                }
                else
                    GoNextLevel();
            });
    }
}
