/*
 * Data asset for one dude look: sliding and waiting sprites, a tint and a set of death sounds.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DudeType", menuName = "ZipLine/DudeType")]
public class DudeType : ScriptableObject
{
    public Sprite dudeSlidingModeSprite;
    public Sprite dudeWaitingModeSprite;
    public Color dudeColor;
    public AudioClip[] deathSounds;

    public static Color RandomColor()
    {
        return Color.HSVToRGB(Random.value, 1f, 0.8f);
    }

    public AudioClip GetDeathSound()
    {
        // Integer Random.Range excludes the length, so any clip can be picked; an empty array
        // throws.
        return deathSounds[Random.Range(0, deathSounds.Length)];
    }

}
