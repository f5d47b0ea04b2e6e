/*
 * The main menu screen. Awake touches the SoundManager instance, shows the saved coin and star
 * totals once and wires both buttons. Escape quits the application.
 */
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    public Button playButton;
    public Button levelMenuButton;

    public Text coinText;
    public Text starText;
    
    private void Awake() {
        SoundManager.TouchInstance();

        coinText.text = CurrencyManager.CoinNumber.ToString();
        starText.text = CurrencyManager.StarNumber.ToString();

        playButton.onClick.AddListener(OnPlayButtonClicked);
        levelMenuButton.onClick.AddListener(OnLevelMenuButtonClicked);
    }

    private void OnPlayButtonClicked() {
        // Play opens the next unlocked level while one exists. Once that index reaches the level
        // count, for example 10 of 10 completed, it falls back to the level menu.
        if (LevelDataManager.GetLastUnlockedLevelNo(LevelListData.Type.ZipLine) < LevelDataManager.GetNumberOfLevels(LevelListData.Type.ZipLine)) {
            CustomSceneManager.LoadMission(LevelDataManager.GetLastUnlockedLevelData(LevelListData.Type.ZipLine));
            return;
        }

        CustomSceneManager.LoadLevelMenu();
    }

    private void OnLevelMenuButtonClicked() {
        CustomSceneManager.LoadLevelMenu();
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
