/*
 * Shows a dude standing still. Its sprite sits on the Dude sorting layer, and Setup gives it the
 * type's waiting sprite, colour and draw order.
 */
using UnityEngine;
using Pelnelin;

public class StandingDudeView : MonoBehaviour {
	[SerializeField] SpriteRenderer dudeSpriteRenderer;

    private void Awake()
    {
        dudeSpriteRenderer.sortingLayerName = "Dude";
    }

    public void Setup(DudeType dudeType, int sortingOrder)
    {
		dudeSpriteRenderer.sortingOrder = sortingOrder;
		dudeSpriteRenderer.sprite = dudeType.dudeWaitingModeSprite;
		dudeSpriteRenderer.color = dudeType.dudeColor;
    }
}
