/*
 * Configures one level-select button: the locked or unlocked icon, the level number shown as text,
 * and how many star objects are visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMenuButton : MonoBehaviour
{
    public Button button;

    [SerializeField]
    Image buttonIcon;

    [SerializeField]
    GameObject[] stars;

    [SerializeField]
    Sprite unlockedButtonImage;

    [SerializeField]
    Sprite lockedButtonImage;

    [SerializeField]
    Text levelNoText;

    public void Setup(int levelNo, bool unlocked, int starNumber)
    {
        if (unlocked)
        {
            buttonIcon.sprite = unlockedButtonImage;
        }
        else
        {
            buttonIcon.sprite = lockedButtonImage;
        }

        for (int i = 0; i < stars.Length; i++)
        {
            // Shows the first starNumber stars. A value of 0 hides them all, and any value above
            // the array length shows every star.
            stars[i].gameObject.SetActive(i < starNumber);
        }

        levelNoText.text = "" + levelNo;
    }
}
