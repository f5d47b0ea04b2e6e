/*
 * Gives static access to the twelve dude types listed in a resource prefab, by fixed index, and
 * picks random types while avoiding a repeat of the previous pick.
 */
using UnityEngine;

public class DudeTypeList : DalScriptableEnumList<DudeType>
{
    #region ### Static Fields ###
    static DudeTypeList Instance => (Resources.Load("DudeTypeList") as GameObject).GetComponent<DudeTypeList>();

    public static DudeType Female1 => Instance.values[0];
    public static DudeType Female2 => Instance.values[1];
    public static DudeType Female3 => Instance.values[2];
    public static DudeType Female4 => Instance.values[3];
    public static DudeType Female5 => Instance.values[4];
    public static DudeType Female6 => Instance.values[5];
    public static DudeType Male1 => Instance.values[6];
    public static DudeType Male2 => Instance.values[7];
    public static DudeType Male3 => Instance.values[8];
    public static DudeType Male4 => Instance.values[9];
    public static DudeType Male5 => Instance.values[10];
    public static DudeType Male6 => Instance.values[11];
    public static DudeType[] Values => Instance.values;

    #endregion ### Static Fields ###

    #region ### Public Static Methods ###
    /// <summary>
    /// Static, so every caller shares the same previous pick.
    /// </summary>
    static int lastIdx = 0;
    public static DudeType RandomType()
    {
        int len = Instance.values.Length;
        int idx = Random.Range(0, len);
        // A repeat is pushed to the next index, which makes that index twice as likely. With 12
        // types, a last pick of 5 and a roll of 5, the result is 6. A list with a single type
        // still repeats.
        if (idx == lastIdx)
            idx = (idx + 1) % len;

        lastIdx = idx;

        return Instance.values[idx];
    }
    #endregion ### Public Static Methods ###
}
