using UnityEngine;

public partial class Player
{
}
