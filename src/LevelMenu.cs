/*
 * Builds the level-select list for the ZipLine level type. It creates one button per level under
 * container, showing the level's number, lock state and stars. Only unlocked levels get a click
 * handler, which loads that level's data as a mission. The back button returns to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelMenu : MonoBehaviour
{
    public GameObject levelMenuButtonPrefab;
    public RectTransform container;

    public Button backButton;

    private void Awake()
    {
        backButton.onClick.AddListener(delegate
        {
            OnBackButtonClicked();
        });
    }

    private void Start()
    {
        int numberOfLevels = LevelDataManager.GetNumberOfLevels(LevelListData.Type.ZipLine);
        int lastUnlockedLevel = LevelDataManager.GetLastUnlockedLevelNo(LevelListData.Type.ZipLine);

        for (int i = 0; i < numberOfLevels; i++)
        {
            LevelMenuButton levelButton = Instantiate(levelMenuButtonPrefab).GetComponent<LevelMenuButton>();
            levelButton.transform.SetParent(container, false);

            int starNumber = LevelDataManager.GetStarNumber(LevelListData.Type.ZipLine, i);
            // The copy is needed because a for-loop variable is shared across iterations; without
            // it every listener would capture the final value of i.
            int levelNo = i;
            // Levels are zero-based and are unlocked up to and including lastUnlockedLevel. For
            // example, a last unlocked level of 2 makes levels 0 to 2 playable.
            bool isLevelUnlocked = lastUnlockedLevel >= levelNo;

            levelButton.Setup(levelNo, isLevelUnlocked, starNumber);

            if (isLevelUnlocked)
            {
                levelButton.button.onClick.AddListener(delegate
                {
                    CustomSceneManager.LoadMission(LevelDataManager.GetLevelData(LevelListData.Type.ZipLine, levelNo));
                });
            }
        }
    }

    private void OnBackButtonClicked()
    {
        CustomSceneManager.LoadMainMenu();
    }
}
