/*
 * Toggles the sound setting from a button. Each click flips SoundManager.SoundOn, saves the data
 * store at once and swaps the icon; Awake shows the stored state first.
 */
using UnityEngine;
using UnityEngine.UI;
using Pelnelin;

public class SoundButton : MonoBehaviour
{
    public Button soundButton;
    public Image soundButtonIcon;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    private void Awake()
    {
        soundButton.onClick.AddListener(OnSoundButtonClicked);
        UpdateIcon();
    }

    private void UpdateIcon()
    {
        if (SoundManager.SoundOn)
        {
            soundButtonIcon.sprite = soundOnSprite;
        }
        else
        {
            soundButtonIcon.sprite = soundOffSprite;
        }
    }

    private void OnSoundButtonClicked()
    {
        SoundManager.SoundOn = !SoundManager.SoundOn;
        DalDataManager.Save();
        UpdateIcon();
    }
}
