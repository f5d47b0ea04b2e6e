/*
 * Declares the SlidingRock class, which has no fields, methods or base type.
 */
using UnityEngine;

public class SlidingRock
{
}
