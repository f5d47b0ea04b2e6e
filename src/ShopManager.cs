/*
 * Declares the ShopManager class, which has no fields, methods or base type.
 */
using XCharts;
using UnityEngine;
using Pelnelin;
using UnityEngine.Events;
using UnityEngine.UI;
using Pelnelin.Ads;

public class ShopManager
{
}
