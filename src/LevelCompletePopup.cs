/*
 * Animates the level-complete popup: the stars fly into place one by one, then the earned coins
 * fly from a start point to an end point and the coin counter goes up. PlayAnimation is the entry
 * coroutine. It assumes CurrencyManager.CoinNumber already includes the earned coins, so it first
 * shows the balance minus those coins and adds them back after the flight.
 */
using System.Collections;
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

public class LevelCompletePopup : MonoBehaviour
{
    public Button restartButton;
    public Button continueButton;
    public Button mainMenuButton;
    public Button rewardedCoinButton;

    public Text levelNoText;
    [SerializeField] Text coinText;
    private long nCoins;

    public Image[] starImages;
    public RectTransform[] starEndPositions;

    [SerializeField]
    GameObject coinPrefab;
    [SerializeField]
    RectTransform coinStartPos, coinEndPos;

    public IEnumerator PlayAnimation(int nEarnedCoins, int nStars)
    {
        levelNoText.text = "LEVEL";
        // Shows the balance from before this level's reward.
        coinText.text = "" + (CurrencyManager.CoinNumber - nEarnedCoins);

        for (int i = 0; i < nStars; i++)
        {
            yield return SnapStar(0.25f, i);
            // The pulse is started without waiting for it, so it overlaps the next star's snap.
            StartCoroutine(ScaleAnim(starImages[i].rectTransform, 0.1f, 1.1f));
        }

        yield return SendCoinAnimation(nEarnedCoins);
        yield return null;
    }

    IEnumerator SnapStar(float duration, int starIdx)
    {
        // Moves the star from its current anchored position to its matching end marker, eased by
        // SmoothStart2. starImages and starEndPositions need at least nStars entries.
        Pelnelin.DalInterpolationV2 posInter = new Pelnelin.DalInterpolationV2(starImages[starIdx].rectTransform.anchoredPosition, starEndPositions[starIdx].anchoredPosition, Pelnelin.DalEasing.SmoothStart2);
        yield return Pelnelin.DalCoroutines.PlayAnimationLoop(duration, (nTime) =>
        {
            starImages[starIdx].rectTransform.anchoredPosition = posInter.Interpolate(nTime);
            return true;
        });
    }

    IEnumerator ScaleAnim(RectTransform rectTransform, float duration, float scale)
    {
        Pelnelin.DalInterpolation inter = new Pelnelin.DalInterpolation(rectTransform.localScale.x, scale, Pelnelin.DalEasing.SmoothStart2Stop2);
        yield return Pelnelin.DalCoroutines.PlayAnimationLoop(duration, (nTime) =>
        {
            float animatedScale = inter.InterpolatePingPong(nTime * 2);
            rectTransform.localScale = Vector3.one * animatedScale;
            return true;
        });
    }



    public IEnumerator SendCoinAnimation(int nEarnedCoins)
    {
        // Recomputes the pre-reward balance, so this coroutine shows the right start value even
        // when it is called on its own.
        nCoins = CurrencyManager.CoinNumber - nEarnedCoins;
        coinText.text = "" + nCoins;

        Vector3 endPos = coinEndPos.position;
        Vector3 startPos = coinStartPos.position;

        RectTransform[] coinTransforms = new RectTransform[nEarnedCoins];
        Vector3[] midPositions = new Vector3[nEarnedCoins];

        for (int i = 0; i < nEarnedCoins; i++)
        {
            coinTransforms[i] = Instantiate(coinPrefab).GetRectTransform();
            coinTransforms[i].SetParent(transform, false);
            coinTransforms[i].position = startPos;

            // Each coin gets its own midpoint: the halfway point, shifted horizontally by a random
            // amount between -200 and 200, so the coin paths fan out.
            midPositions[i] = Vector3.Lerp(startPos, endPos, 0.5f) + Vector3.left * Random.Range(-200f, 200f);
        }

        yield return Pelnelin.DalCoroutines.PlayAnimationLoop(0.5f, (nTime) =>
        {
            for (int i = 0; i < nEarnedCoins; i++)
            {
                // The two nested lerps weight start, midpoint and end by (1-t)², t(1-t) and t. At
                // nTime 0.5 a coin is at 0.25 start + 0.25 mid + 0.5 end, and at nTime 1 it is
                // exactly on end.
                Vector3 mid = Vector3.Lerp(startPos, midPositions[i], nTime);
                mid = Vector3.Lerp(mid, endPos, nTime);

                coinTransforms[i].position = mid;
            }

            return true;
        });

        // The counter jumps to the full total only after the flight loop finishes.
        nCoins += nEarnedCoins;
        coinText.text = "" + nCoins;

    }
}
