/*
 * Declares the ShopItem class, which has no fields, methods or base type.
 */
using UnityEngine;
using Pelnelin;
using UnityEngine.UI;
using Pelnelin.Ads;
using UnityEngine.Purchasing;

public class ShopItem
{
}
