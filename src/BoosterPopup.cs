/*
 * Drives the booster popup's tutorial hint. ShowTutorial shows a highlight and a finger image and
 * starts an endless press animation. It also hooks the random booster button so that a click hides
 * both images. The animation swaps between the up and down finger sprites while scaling the finger
 * between 1 and 0.9.
 */
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

public class BoosterPopup : MonoBehaviour
{
    public Button closeButton;
    public Button randomBoosterButton;
    public Text boosterPriceText;

    [SerializeField] private Image tutorialFingerImage;
    [SerializeField] private Image tutorialHighlight;
    [SerializeField] private Sprite fingerUpSprite;
    [SerializeField] private Sprite fingerDownSprite;
    [SerializeField] private Text randomBoosterText;

    public void ShowTutorial()
    {
        tutorialHighlight.gameObject.SetActive(true);
        tutorialFingerImage.gameObject.SetActive(true);
        StartCoroutine(FingerAnimation());

        // Hiding the finger does not stop FingerAnimation, because the coroutine runs on this
        // component rather than on the finger's object.
        randomBoosterButton.onClick.AddListener(() =>
        {
            tutorialFingerImage.gameObject.SetActive(false);
            tutorialHighlight.gameObject.SetActive(false);
        });
    }

    private System.Collections.IEnumerator FingerAnimation()
    {
        // One interpolation serves both halves of the press: Interpolate drives the 0.5 s press
        // and InterpolateReverse drives the 0.3 s release.
        DalInterpolation scaleInter = new DalInterpolation(1, .9f,
            DalEasing.SmoothStop2);

        WaitForSeconds wait = new WaitForSeconds(.25f);
        while (true)
        {
            tutorialFingerImage.sprite = fingerUpSprite;
            //animate down
            yield return DalCoroutines.PlayAnimationLoop(.5f, nTime =>
            {
                tutorialFingerImage.transform.localScale = scaleInter.Interpolate(nTime) * Vector3.one;
                return true;
            });

            tutorialFingerImage.sprite = fingerDownSprite;
            // The scale is pinned to 0.9 so the held pose is exact, whatever value the last
            // animated frame reached.
            tutorialFingerImage.transform.localScale = .9f * Vector3.one;
            yield return wait;

            tutorialFingerImage.sprite = fingerUpSprite;
            tutorialFingerImage.transform.localScale = .9f * Vector3.one;
            //animate up
            yield return DalCoroutines.PlayAnimationLoop(.3f, nTime =>
            {
                tutorialFingerImage.transform.localScale = scaleInter.InterpolateReverse(nTime) * Vector3.one;
                return true;
            });
        }
    }
}
