/*
 * Animates a tutorial hand that keeps pressing down. A coroutine started in Start shrinks the
 * hand, swaps to the pressed sprite, waits a second, swaps back and grows the hand again. It
 * repeats while the component exists and is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

public class TapToPull : MonoBehaviour
{
    [SerializeField] Image handImage;
    [SerializeField] Sprite handDownSprite;
    [SerializeField] Sprite handUpSprite;

    //###################################################################################################################
    // Unity Methods
    private void Start()
    {
        StartCoroutine(PressFingerAnimation());
    }

    //###################################################################################################################
    // Meths
    IEnumerator PressFingerAnimation()
    {
        DalInterpolationV2 scaleInter = new DalInterpolationV2(Vector2.one, Vector2.one * 0.8f, DalEasing.SmoothStop2);
        // A single WaitForSeconds is reused on every cycle instead of being created each time.
        WaitForSeconds wait = new WaitForSeconds(1f);

        // The condition is checked only between cycles, so disabling the component ends the loop
        // after the current press has finished.
        while (this != null && enabled)
        {
            yield return DalCoroutines.PlayAnimationLoop(0.1f, (nTime) => {
                handImage.transform.localScale = scaleInter.Interpolate(nTime);
                return true;
            });

            handImage.sprite = handDownSprite;

            yield return wait;

            handImage.sprite = handUpSprite;

            yield return DalCoroutines.PlayAnimationLoop(0.1f, (nTime) => {
                handImage.transform.localScale = scaleInter.InterpolateReverse(nTime);
                return true;
            });
            yield return null;
        }
    }
}
