/*
 * Declares the LinkController class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LinkController
{
}
