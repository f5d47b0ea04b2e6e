/*
 * Names a mission scene; its LevelNo is the runtime-only order value, which stays -1 until
 * something assigns it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Mission", menuName = "Fiesta/Mission")]
public class LevelData : ScriptableObject
{
    [System.NonSerialized]
    public int order = -1;
    [SerializeField]
    [HideInInspector]
    private string sceneName;

    public int LevelNo
    {
        get { return order; }
    }

    public string SceneName
    {
        get { return sceneName; }
    }
}
