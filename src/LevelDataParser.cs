/*
 * Declares the LevelDataParser class, which has no fields, methods or base type.
 */
using XCharts;
using UnityEditor;
using UnityEngine;
using Pelnelin;

public class LevelDataParser
{
}
