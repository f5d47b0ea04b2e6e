/*
 * Switches scenes behind a loading popup and keeps track of the level being played. LoadMission
 * records the previous and the new LevelData. Each load coroutine then raises TransitionFlag,
 * shows the popup and waits a frame so the popup can draw. It then loads the scene, waits, hides
 * the popup and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Pelnelin;

[UnitySingleton(UnitySingletonAttribute.Type.LoadedFromResources, false, "CustomSceneManager")]
public class CustomSceneManager : UnitySingleton<CustomSceneManager>
{
    #region ### Public Static Fields ###

    public static LevelData CurrentLevelData 
    {
        get
        {
            // When no level has been chosen, for example when a mission scene is played directly,
            // a placeholder LevelData with order 999 is created once and reused.
            if (currentLevelData == null)
            {
                Debug.LogWarning("TEST LEVEL");
                currentLevelData = ScriptableObject.CreateInstance<LevelData>();
                currentLevelData.order = 999;
            }
            return currentLevelData;
        }
        private set => currentLevelData = value;
    }

    public static LevelData LastLevelData { get; private set; }

	public static bool TransitionFlag { get; private set; }
    #endregion ### Public Static Fields ###

    #region ### Private Static Fields ###

    private const string MainMenuScene = "MainMenu";
	private const string LevelMenuScene = "LevelMenu";
    private static LevelData currentLevelData ;

    
    #endregion ### Private Static Fields ###

    #region ### Public Static Methods ###

    public static void LoadMainMenu()
    {
        Instance.StartLoadScene(MainMenuScene);
    }
	
	public static void LoadLevelMenu()
	{
		Instance.StartLoadScene(LevelMenuScene);
	}

    public static void LoadMission(LevelData levelData)
    {
        // Reads the backing field, so LastLevelData stays null when no level was set, rather than
        // receiving the placeholder.
        LastLevelData = currentLevelData;
        CurrentLevelData = levelData;
        Instance.StartCoroutine(Instance.LoadMissionFirstTime(levelData.SceneName));
    }
    public static bool IsMissionScene()
    {
        // Only the main menu name is compared, so the level menu also counts as a mission scene.
        return SceneManager.GetActiveScene().name != MainMenuScene; 
    }

    #endregion ### Public Static Methods ###

    

    #region ### Coroutines ###

    IEnumerator LoadMissionFirstTime(string missionName)
    {
        TransitionFlag = true;

        LoadingPopup.Show();
        yield return null;
        SceneManager.LoadScene(missionName);
        yield return null;

        // Mission loads wait one more frame than LoadScene before hiding the popup.
        yield return null;
        LoadingPopup.Hide();

        TransitionFlag = false;
    }

    void StartLoadScene(string sceneName)
    {
        StartCoroutine(LoadScene(sceneName));
    }
    IEnumerator LoadScene(string sceneName)
    {
        TransitionFlag = true;

        LoadingPopup.Show();
        yield return null;
        SceneManager.LoadScene(sceneName);
        yield return null;

        LoadingPopup.Hide();

        TransitionFlag = false; 
    }

    #endregion ### Coroutines ###


}
