/*
 * Pause popup that exposes four buttons. On Awake it shows the current level number, and Remove
 * closes it through its DalPopup component.
 */
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

public class PausePopup : MonoBehaviour
{
    public Button restartButton;
    public Button levelMenuButton;
    public Button mainMenuButton;
    public Button resumeButton;
    [SerializeField] private Text levelNameText;
    
    private void Awake()
    {
        levelNameText.text = "LEVEL #" + CustomSceneManager.CurrentLevelData.LevelNo;
    }
    
    public void Remove()
    {
        GetComponent<DalPopup>().Remove();
    }
}
