using UnityEngine;
using UnityEngine.SceneManagement;

public partial class LevelController
{
}
