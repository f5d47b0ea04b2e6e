/*
 * A singleton loaded from resources that maps each level list type to its level data and saved
 * star progress. Awake builds the table from the serialized lists, and the static methods look up
 * a type to read or update stars. Progress is stored through DalDataManager as an int list keyed
 * by the list's id. The list has an entry for every level up to the highest completed one, so its
 * count is both the completed check and the index of the next unlocked level.
 */
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

[UnitySingleton(UnitySingletonAttribute.Type.LoadedFromResources, false, "LevelDataManager")]
public class LevelDataManager : UnitySingleton<LevelDataManager> {
    [SerializeField] private LevelListData[] levelListDatas;

    private readonly Dictionary<LevelListData.Type, MapItem> levelListTable = new Dictionary<LevelListData.Type, MapItem>();
    
    private class MapItem {
        private readonly string dataId;
        public readonly LevelListData levelListData;

        public MapItem(string id, LevelListData levelListData) {
            this.dataId = id;
            this.levelListData = levelListData;
        }

        /// <summary>
        /// This is read again from DalDataManager on every access.
        /// </summary>
        public List<int> StarNumbers => DalDataManager.GetIntList(dataId);

        public int LastUnlockedLevelNo => StarNumbers.Count;

        public void UpdateStarNumber(int levelNo, int nStars) {
            var starNumbers = StarNumbers;
            // For a level past the stored list, the gap is padded with zeros and the full star
            // count is added to the total. With 2 entries and levelNo 4, entries 2, 3 and 4 are
            // added, then entry 4 is set.
            if (levelNo >= starNumbers.Count) {
                for (int i = starNumbers.Count; i <= levelNo; i++) {
                    starNumbers.Add(0);
                }

                starNumbers[levelNo] = nStars;
                CurrencyManager.StarNumber += nStars;
            } else {
                // A replay adds only the improvement to the total and keeps the best score. With 2
                // stored, a new 3 adds 1, while a new 1 adds 0 and leaves 2.
                CurrencyManager.StarNumber += Mathf.Max(0, nStars - starNumbers[levelNo]);
                starNumbers[levelNo] = Mathf.Max(starNumbers[levelNo], nStars);
            }
        }
    }

    private void Awake() {
        foreach (var levelListData in levelListDatas) {
            MapItem mapItem = new MapItem(levelListData.SerializationId, levelListData);
            // Dictionary.Add throws on a repeated key, so each list needs a distinct LevelType.
            levelListTable.Add(levelListData.LevelType, mapItem);
        }
    }
    
    public static void LevelComplete(LevelListData.Type type, int levelNo, int nStars) {
        Instance.levelListTable[type].UpdateStarNumber(levelNo, nStars);
    }

    public static bool IsLevelCompleted(LevelListData.Type type, int levelNo) => levelNo < Instance.levelListTable[type].StarNumbers.Count;

    
    public static LevelData GetLevelData(LevelListData.Type type, int levelNo) => Instance.levelListTable[type].levelListData.Levels[levelNo];

    public static LevelData GetLastUnlockedLevelData(LevelListData.Type type) {
        var mapItem = Instance.levelListTable[type];
        // Once every level is completed, this index equals the level count and is out of range;
        // MainMenu compares against GetNumberOfLevels before calling.
        return mapItem.levelListData.Levels[mapItem.LastUnlockedLevelNo];
    }

    public static int GetLastUnlockedLevelNo(LevelListData.Type type) => Instance.levelListTable[type].LastUnlockedLevelNo;


    public static int GetStarNumber(LevelListData.Type type, int levelNo) {
        var starNumbers = Instance.levelListTable[type].StarNumbers;
        // Levels past the stored list report 0 stars.
        return levelNo < starNumbers.Count ? starNumbers[levelNo] : 0;
    }


    public static int GetNumberOfLevels(LevelListData.Type type) => Instance.levelListTable[type].levelListData.Levels.Count;

}
