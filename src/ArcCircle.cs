/*
 * Declares the ArcCircle class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcCircle
{
}
