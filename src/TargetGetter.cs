/*
 * Declares the TargetGetter class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TargetGetter
{
}
