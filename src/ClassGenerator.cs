/*
 * Declares the ClassGenerator class, which has no fields, methods or base type.
 */
using UnityEditor;
using UnityEngine;

public class ClassGenerator
{
}
