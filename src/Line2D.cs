/*
 * Declares the Line2D class, which has no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.UI;

public class Line2D
{
}
