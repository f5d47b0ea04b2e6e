/*
 * Toggles the music setting from a button. Each click flips SoundManager.MusicOn, saves the data
 * store at once, then swaps the icon to match.
 */
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{
    public Button musicButton;
    public Image musicButtonIcon;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    private void Awake()
    {
        musicButton.onClick.AddListener(OnMusicButtonClicked);
        // Shows the stored setting before the first click.
        UpdateIcon();
    }

    private void UpdateIcon()
    {
        if (SoundManager.MusicOn)
        {
            musicButtonIcon.sprite = musicOnSprite;
        }
        else
        {
            musicButtonIcon.sprite = musicOffSprite;
        }
    }

    private void OnMusicButtonClicked()
    {
        SoundManager.MusicOn = !SoundManager.MusicOn;
        DalDataManager.Save();
        UpdateIcon();
    }
}
