/*
 * Declares the PhysicsMover class, which has no fields, methods or base type.
 */
using Pelnelin;
using UnityEngine;

public class PhysicsMover
{
}
