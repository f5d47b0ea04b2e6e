/*
 * Decides when to offer a rating prompt and handles its button. ShowRateUs returns true only at
 * levels 10, 30 and 70. It never returns true twice in a row for the same level, and never after
 * the button has been clicked.
 */
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

public class RateUsPopup : MonoBehaviour
{
    public Button rateUsButton;
    /// <summary>
    /// Static, so it resets on each launch; -1 matches no level.
    /// </summary>
    private static int lastShownLevel = -1;

    public static bool ShowRateUs()
    {
        int lNo = CustomSceneManager.CurrentLevelData.LevelNo;
        if (Clicked || lNo == lastShownLevel)
            return false;

        switch (lNo)
        {
            case 10:
            case 30:
            case 70:
                lastShownLevel = lNo;
                return true;
            default:
                break;
        }

        return false;
    }

    public static bool Clicked
    {
        get => DalDataManager.GetBool("rate_us_clicked", false);
        set => DalDataManager.SetBool("rate_us_clicked", value);
    }

    private void Awake()
    {
        rateUsButton.onClick.AddListener(OnRateUsButtonClicked);
    }

    private void OnRateUsButtonClicked()
    {
        ShareAndRate.GoToAppPage("", "com.dalakgames.zipline");
        GetComponent<DalPopup>().Remove();
        // The click is saved so ShowRateUs stops offering the prompt in later runs.
        Clicked = true;
        DalDataManager.Save();
    }
}
