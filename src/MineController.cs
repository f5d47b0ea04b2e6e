/*
 * Declares the MineController class, which has no fields, methods or base type.
 */
using UnityEngine;

public class MineController
{
}
