/*
 * Declares the LinkBreakController class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LinkBreakController
{
}
