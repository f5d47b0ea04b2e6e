/*
 * Declares the BuildCommand class, which has no fields, methods or base type.
 */
using UnityEditor;
using UnityEngine;
using Pelnelin;

public class BuildCommand
{
}
