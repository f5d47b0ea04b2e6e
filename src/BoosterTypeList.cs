/*
 * Gives static access to the booster assets listed in a resource prefab.
 */
using UnityEngine;

public class BoosterTypeList : DalScriptableEnumList<BoosterType>
{
    #region ### Static Fields ###

    /// <summary>
    /// Every access loads the resource and looks up the component again.
    /// </summary>
    static BoosterTypeList Instance => (Resources.Load("BoosterTypeList") as GameObject).GetComponent<BoosterTypeList>();

    /// <summary>
    /// Fixed positions: the list must keep extra dude, shield and speed at indices 0, 1 and 2.
    /// </summary>
    public static BoosterType ExtraDudeBooster => Instance.values[0];
    public static BoosterType ShieldBooster => Instance.values[1];
    public static BoosterType SpeedBooster => Instance.values[2];
    public static BoosterType[] Values => Instance.values;

    #endregion ### Static Fields ###
}
