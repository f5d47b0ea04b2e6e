/*
 * Data asset for one booster: its card sprite, the effect prefab shown on the dude, and its
 * display name.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BoosterType", menuName = "ZipLine/Booster")]
public class BoosterType : ScriptableObject
{
    public Sprite cardSprite;
    public GameObject dudeEffectPrefab;
    public string displayName;

}
