/*
 * Shows which booster just became active, then closes itself after one second or at the first
 * finger press, whichever comes first. Setup supplies the sprite, the label and the callback that
 * is handed to the popup's Remove.
 */
using Pelnelin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoosterActivePopup : MonoBehaviour
{
    #region ### Fields ###

    [SerializeField] private Image boosterImage;
    [SerializeField] private Text boosterText;

    private System.Action Removed;

    private DalPopup popup;

    #endregion ### Fields ###

    #region ### Public Methods ###

    public void Setup(BoosterType activeBooster, System.Action Removed)
    {
        this.boosterImage.sprite = activeBooster.cardSprite;
        this.boosterText.text = activeBooster.displayName;
        this.Removed =  Removed;
    }
    #endregion ### Public Methods ###

    #region ### Unity Methods ###

    void Awake()
    {
        // The DalPopup must sit on this same GameObject.
        popup = GetComponent<DalPopup>();
    }
    IEnumerator Start ()
    {
        yield return new WaitForSeconds(1.0f);
        popup.Remove(Removed);
    }
    private void Update()
    {
        if (DalInput.IsFingerDown())
        {
            popup.Remove(Removed);
            // Stopping coroutines cancels the one-second timer in Start, so it does not call
            // Remove a second time.
            StopAllCoroutines();
        }
    }
    #endregion ### Unity Methods ###
}
