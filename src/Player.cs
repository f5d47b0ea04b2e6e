using UnityEngine;

/// <summary>
/// Empty plain class. Its instances carry no state and expose no behaviour.
/// </summary>
public class Player
{
}
