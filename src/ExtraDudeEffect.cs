/*
 * One-shot flash of a waiting dude sprite: PlayEffect sets the sprite and sorting order, then the
 * coroutine drives the white tint's alpha and destroys the GameObject when done.
 */
using Pelnelin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExtraDudeEffect : MonoBehaviour
{
    #region ### Serialized Fields ###

    [SerializeField] private SpriteRenderer dudeSpriteRenderer;

    #endregion ### Serialized Fields ###

    #region ### Public Methods ###

    public void PlayEffect(DudeType dudeType, int order)
    {
        dudeSpriteRenderer.sprite = dudeType.dudeWaitingModeSprite;
        dudeSpriteRenderer.sortingOrder = order;
        StartCoroutine(Effect());
    }

    #endregion ### Public Methods ###

    IEnumerator Effect ()
    {
        dudeSpriteRenderer.color = Color.white;

        var alphaInter = new DalInterpolation(0, 1, DalEasing.SmoothStart2Stop2);
        // Over one second, twice the normalized time is passed to InterpolatePingPong between
        // alpha 0 and 1.
        yield return DalCoroutines.PlayAnimationLoop(1.0f, (nTime) => {

            dudeSpriteRenderer.color = Color.white.ChangeAlpha(alphaInter.InterpolatePingPong(nTime * 2));
				return true;});

        Destroy(gameObject);
        
    }
}
