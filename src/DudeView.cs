/*
 * Draws a dude and its holder. Setup sets the type, the sorting order and the tint on both
 * renderers. SetModeWait and SetModeSlide then switch the sprite and show the holder only while
 * the dude is sliding.
 */
using Pelnelin;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DudeView : MonoBehaviour
{
    [SerializeField] private SpriteRenderer dudeSpriteRender;
    [SerializeField] private SpriteRenderer holderSpriteRenderer;

    [NonSerialized] public DudeType dudeType;

    public void Setup(DudeType dudeType, int sortingOrder)
    {
        // SetModeWait and SetModeSlide both read dudeType, so Setup must run before either of
        // them.
        this.dudeType = dudeType;

        dudeSpriteRender.sortingLayerName = "Dude";

        //Setup initial sortingOrder
        dudeSpriteRender.sortingOrder = sortingOrder;
        holderSpriteRenderer.sortingOrder = sortingOrder;

        //Setup initial Color
        dudeSpriteRender.color = dudeType.dudeColor;
        holderSpriteRenderer.color = dudeType.dudeColor;

        dudeSpriteRender.sprite = dudeType.dudeSlidingModeSprite;
    }

    public void SetModeWait()
    {
        holderSpriteRenderer.gameObject.SetActive(false);
        dudeSpriteRender.sprite = dudeType.dudeWaitingModeSprite;
    }
    public void SetModeSlide()
    {
        holderSpriteRenderer.gameObject.SetActive(true);
        dudeSpriteRender.sprite = dudeType.dudeSlidingModeSprite;
    }

}
