/*
 * Fades the popup's background in over 0.2 seconds when it starts, from fully transparent to the
 * colour the image already had.
 */
using Pelnelin;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopup : MonoBehaviour
{
    public Button restartButton;
    public Image backgroundImage;
    
    private IEnumerator Start()
    {
        var bgInitColor = DalColor.ChangeAlpha(backgroundImage.color, 0);
        var bgEndColor = backgroundImage.color;
        yield return DalCoroutines.PlayAnimationLoop(.2f, nTime =>
        {
            backgroundImage.color = Color.Lerp(bgInitColor, bgEndColor, nTime);
            return true;
        });
    }
}
