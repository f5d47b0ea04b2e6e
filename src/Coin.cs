/*
 * Collectible coin: any trigger contact marks it picked, and callers hide or show its sprite and
 * play its pick-up sound at a chosen pitch.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public bool picked;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private SpriteRenderer coinSprite;

    /// <summary>
    /// Checks only the sprite object's own active flag, not whether its parents are active.
    /// </summary>
    public bool IsHidden => !coinSprite.gameObject.activeSelf;

    public void PlayPickedSound(float pitch)
    {
        if(SoundManager.SoundOn)
        {
            audioSource.pitch = pitch;
            audioSource.Play();
        }
    }
    public void Hide()
    {
        coinSprite.gameObject.SetActive(false);
    }
    public void Show()
    {
        coinSprite.gameObject.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        picked = true;
    }
}
