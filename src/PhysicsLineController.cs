/*
 * Declares the PhysicsLineController class, which has no fields, methods or base type.
 */
using UnityEngine;
using Pelnelin;
using UnityEngine.EventSystems;

public class PhysicsLineController
{
}
