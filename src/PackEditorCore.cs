/*
 * Declares the PackEditorCore class, which has no fields, methods or base type.
 */
using UnityEditor;
using UnityEngine;

public class PackEditorCore
{
}
