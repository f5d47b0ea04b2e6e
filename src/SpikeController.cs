/*
 * Declares the SpikeController class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpikeController
{
}
