/*
 * Declares the Portal class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal
{
}
