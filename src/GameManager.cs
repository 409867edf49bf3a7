using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Kept across scenes. Moves between scenes through the loading screen, unlocks levels, and shows
/// the level's result panels.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
    /// <summary>
    /// One value per sound; SoundManager keeps a clip for each, in this order.
    /// </summary>
    public enum SoundState
    {
        MENUSOUND = 0, GAMEPLAYSOUND, BUTTONCLICKSOUND, LEVELCOMPLETIONSOUND, LEVELFAIL, PICKUPITEMSOUND,
        DOOR_OPENING_SOUND, PLAYERRUNSOUND, CARENGINE, CARHIT, BUSENGINESOUND, BUSHORNSOUND, GRILL,
        WATERLEAK, THROWWATER, SCRAPER, SNOWSHOVEL, SNOWMAN, SNOWBALLHIT, BABYCRYINGSOUND,
        FIREALARMSOUND, BUGSPRAYSOUND, PIPEBUTTONCLICK, PUZZLEGAMESOUND, SOLARSYSTEMSOUND, ADDSODASOUND
    }

    public enum GameState
    {
        MAINMENU = 0, LOADING, GAMEPLAY
    }

    // Build index 1 is the main menu; any other scene asked for is gameplay.
    public const int MainMenuScene = 1;
    public const string LoadingScene = "LoadingScreen";

    /// <summary>
    /// The scene load in progress; the loading screen fills its bar from its progress.
    /// </summary>
    public AsyncOperation operation;

    public GameObject levelCompletePanel;
    public GameObject levelFailPanel;

    GameState currentGameState = GameState.MAINMENU;
    GameState previousGameState = GameState.MAINMENU;

    /// <summary>
    /// Unlocks the level after the one finished. Example: finishing selectedLevel 4 unlocks 5.
    /// </summary>
    public void SaveNextLevel(int level)
    {
        if (PlayerPrefs.GetInt("UnlockedLevel", 0) < level + 1)
        {
            PlayerPrefs.SetInt("UnlockedLevel", level + 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A level scene's own GameManager is destroyed as a duplicate of the kept one: it hands its
    /// result panels to the kept one as it goes, so the panels shown are the loaded level's.
    /// </summary>
    void OnDestroy()
    {
        if (Instance != this)
        {
            Instance.levelCompletePanel = levelCompletePanel;
            Instance.levelFailPanel = levelFailPanel;
        }
    }

    public void LevelComplete()
    {
        levelCompletePanel.SetActive(true);
    }

    public void LevelFail()
    {
        levelFailPanel.SetActive(true);
    }

    /// <summary>
    /// Opens the loading screen, then loads the asked scene behind it.
    /// </summary>
    public void LoadLoadingScreen(int scene)
    {
        SetGameState(GameState.LOADING);
        operation = null;
        SceneManager.LoadScene(LoadingScene);
        StartCoroutine(LoadSceneAsync(scene));
    }

    IEnumerator LoadSceneAsync(int scene)
    {
        // Waits one frame so the loading screen is up before the next load starts.
        yield return null;
        operation = SceneManager.LoadSceneAsync(scene);
        yield return operation;
        SetGameState(scene == MainMenuScene ? GameState.MAINMENU : GameState.GAMEPLAY);
    }

    void SetGameState(GameState state)
    {
        previousGameState = currentGameState;
        currentGameState = state;
    }

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public GameState GetPreviousGameState()
    {
        return previousGameState;
    }
}
