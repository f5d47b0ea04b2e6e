/*
 * Keeps the loading overlay as a singleton loaded from resources. Show creates it on demand, Hide
 * destroys it if it exists, and Visible reports whether it exists.
 */
using Pelnelin;
using UnityEngine;

[UnitySingleton(UnitySingletonAttribute.Type.LoadedFromResources, false, "LoadingPopup")]
public class LoadingPopup : UnitySingleton<LoadingPopup>
{
    private void Awake()
    {
        GetComponent<Canvas>().sortingOrder = 3;
    }

    public static void Show()
    {
        TouchInstance();
    }

    public static void Hide()
    {
        if (InstanceExists)
        {
            Destroy(Instance.gameObject);
        }
    }

    public static bool Visible => InstanceExists;
}
