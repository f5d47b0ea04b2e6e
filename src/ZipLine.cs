/*
 * Declares the ZipLine class, which has no fields, methods or base type.
 */
using UnityEngine;
using Pelnelin;

public class ZipLine
{
}
