using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController
{
}
