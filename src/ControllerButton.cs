/*
 * On-screen hold button: Down is true from pointer press until release, so other code can poll it
 * each frame, and the icon shrinks to 90% while the button is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ControllerButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    #region ### Public Fields ###
    public bool Down { get; private set; } = false;

    public Image buttonIcon;

    #endregion ### Public Fields ###

    #region ### Interfaces ###
    public void OnPointerDown(PointerEventData eventData)
    {
        buttonIcon.transform.localScale = Vector3.one * 0.9f;

        Down = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        buttonIcon.transform.localScale = Vector3.one;

        Down = false;
    }
    #endregion ### Interfaces ###
}
