/*
 * Boot script. It upgrades saved data when the stored install version differs from LastVersion,
 * then keeps the screen awake and loads saved data. Next it creates the SDK, sound and purchase
 * singletons and starts GameAnalytics. Finally it waits 1.5 seconds and opens the main menu.
 */
using Pelnelin;
using System.Collections;
using UnityEngine;

public class Preload : MonoBehaviour
{
    public const int LastVersion = 1;

    public static int InstallVersion
    {
        get => DalDataManager.GetInt("install_version", 0);
        set => DalDataManager.SetInt("install_version", value);
    }

    IEnumerator Start()
    {
        // Any store without the key reads as 0, including a fresh install, so ApplyChanges
        // receives 0 in both cases.
        int lastVersion = InstallVersion;
        if (lastVersion != LastVersion)
        {
            ApplyChanges(lastVersion, LastVersion);
            InstallVersion = LastVersion;
            DalDataManager.Save();
        }

        // A timeout of int.MaxValue seconds keeps the screen from sleeping in practice.
        Screen.sleepTimeout = int.MaxValue;

        DalDay.Init();

        DalDataManager.Load();

        UnitySingleton<AdmobSDKManager>.TouchInstance();
        UnitySingleton<FirebaseSDKManager>.TouchInstance();
        UnitySingleton<FacebookSDKManager>.TouchInstance();
        UnitySingleton<SoundManager>.TouchInstance();
        UnitySingleton<IAPManager>.TouchInstance();

        GameAnalyticsSDK.GameAnalytics.Initialize();

        yield return new WaitForSeconds(1.5f);

        CustomSceneManager.LoadMainMenu();
    }

    private void ApplyChanges(int lastVersion, int newVersion)
    {
        Debug.Log("Apply Changes" + lastVersion + ", " + newVersion);
        if (lastVersion == 0)
        {
            // Version 0 data gets its star currency set to the total stars earned across all
            // ZipLine levels.
            var lType = LevelListData.Type.ZipLine;
            int totalStarNumber = 0;
            var levelNumber = LevelDataManager.GetNumberOfLevels(lType);
            for (int i = 0; i < levelNumber; i++)
            {
                totalStarNumber += LevelDataManager.GetStarNumber(lType, i);
            }

            CurrencyManager.StarNumber = totalStarNumber;
        }
    }
}
