/*
 * Declares the ZipLineManager class, which has no fields, methods or base type.
 */
using UnityEngine;
using XCharts;
using UnityEngine.SceneManagement;
using Pelnelin.Ads;

public class ZipLineManager
{
}
