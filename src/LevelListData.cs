/*
 * An asset holding an ordered list of LevelData for one level type. The first read of Levels
 * writes each entry's list index into its order field. The flag is not serialized, so it is false
 * again whenever the asset is freshly loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[CreateAssetMenu(fileName = "MissionList", menuName = "Fiesta/MissionList")]
public class LevelListData : ScriptableObject {
    public enum Type {
        ZipLine = 0
    }

    [SerializeField] private Type type;

    [SerializeField] private List<LevelData> levels = new List<LevelData>();

    [NonSerialized] private bool ordersAssigned = false;

    /// <summary>
    /// The id is the enum's integer value as text, used as LevelDataManager's save key.
    /// </summary>
    public string SerializationId => ((int) type).ToString();

    public Type LevelType => type;

    public List<LevelData> Levels {
        get {
            if (!ordersAssigned) {
                AssignOrders();
            }

            return levels;
        }
    }

    private void AssignOrders() {
        // The flag is set before the loop, so later reads skip renumbering.
        ordersAssigned = true;
        for (int i = 0; i < levels.Count; i++) {
            levels[i].order = i;
        }
    }
}
