/*
 * Drives an in-game progress bar with star markers on a Canvas. Setup must run before UpdateBar,
 * because it stores the three star thresholds and the maximum that UpdateBar divides by. Setup
 * also places each star icon along the bar at its threshold's fraction of the bar width. UpdateBar
 * fills the bar and swaps the star sprites, and Hide and Show toggle the Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUIController : MonoBehaviour
{
    public Button pauseButton;
    public Button restartButton;

    [SerializeField]
    Sprite activeStarSprite;
    [SerializeField]
    Sprite inActiveStarSprite;


    [SerializeField]
    Image[] stars;
    [SerializeField]
    Image starBar;

    int[] nDudeStars;
    int nDudeMax;

    public void Setup(int nDude1Star, int nDude2Star, int nDude3Star, int nDudeMax)
    {
        this.nDudeStars = new int[] { nDude1Star, nDude2Star, nDude3Star };
        this.nDudeMax = nDudeMax;

        for (int i = 0; i < nDudeStars.Length; i++)
        {
            // For example, a threshold of 10 with a max of 30 gives an offset of 0.333, so on a
            // 300-wide bar the icon is centred at x=100 after being shifted left by half its
            // width.
            float offset = (float)nDudeStars[i] / nDudeMax;
            float barWidth = starBar.rectTransform.sizeDelta.x;
            Vector2 barOffsetPoint = new Vector2(offset * barWidth, 0);

            float iconWidth = stars[i].rectTransform.sizeDelta.x;
            stars[i].rectTransform.anchoredPosition = barOffsetPoint - new Vector2(iconWidth / 2, 0);
        }
    }

    public void UpdateBar(int nDudeCurrent, int nStars)
    {
        float fillRatio = (float)nDudeCurrent / nDudeMax;
        starBar.fillAmount = fillRatio;

        for (int i = 0; i < nDudeStars.Length; i++)
        {
            // Stars with an index below nStars get the active sprite, so nStars 2 lights the first
            // two stars.
            if (i < nStars)
                stars[i].sprite = activeStarSprite;
            else
                stars[i].sprite = inActiveStarSprite;
        }
    }

    public void Hide()
    {
        GetComponent<Canvas>().enabled = false;
    }

    public void Show()
    {
        GetComponent<Canvas>().enabled = true;
    }

}
