/*
 * Declares the LineProcGenerator class, which has no fields, methods or base type.
 */
using UnityEngine;

public class LineProcGenerator
{
}
