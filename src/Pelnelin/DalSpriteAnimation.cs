/*
 * Cycles a SpriteRenderer through the sprites array, advancing one frame whenever a frameDuration
 * countdown expires.
 */
using UnityEngine;

namespace Pelnelin
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class DalSpriteAnimation : MonoBehaviour
    {
        SpriteRenderer spriteRenderer;
        public Sprite[] sprites;
        public float frameDuration = 0.1f;
        int spriteIdx = 0;
        private float timer;

        void Start()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            // The renderer keeps its existing sprite for the first frameDuration.
            timer = frameDuration;
        }

        void Update()
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                UpdateSprite();
                timer = frameDuration;
            }
            
        }

        void UpdateSprite()
        {
            // Index advances before use, so with 3 sprites the order shown is 1, 2, 0, 1.
            spriteIdx = (spriteIdx + 1) % sprites.Length;
            this.spriteRenderer.sprite = sprites[spriteIdx];
        }

    }
}
