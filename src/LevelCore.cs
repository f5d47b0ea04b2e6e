/*
 * Holds serialized integer settings for a level: nDudeInit and the nDude1Star to nDude3Star
 * values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelCore : MonoBehaviour
{
    public int nDudeInit = 30;
    public int nDude3Star = 20;
    public int nDude2Star = 10;
    public int nDude1Star = 5;
}
