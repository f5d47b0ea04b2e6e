/*
 * Declares the LevelSelection class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection
{
}
