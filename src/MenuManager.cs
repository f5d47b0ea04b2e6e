/*
 * Declares the MenuManager class, which has no fields, methods or base type.
 */
using Pelnelin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager
{
}
