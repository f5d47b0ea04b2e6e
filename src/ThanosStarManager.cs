/*
 * Declares the ThanosStarManager class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ThanosStarManager
{
}
