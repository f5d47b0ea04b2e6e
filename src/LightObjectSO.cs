/*
 * Declares the LightObjectSO class, which has no fields, methods or base type.
 */
using UnityEngine;

public class LightObjectSO
{
}
