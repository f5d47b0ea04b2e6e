using UnityEngine;

/// <summary>
/// The demo finger of a tutorial level: it drags the hook from the start station into the next
/// one along its PathFollower, which the level's PathFollowerSystem steps. LevelController reads
/// its input instead of the player's until the path is completed.
/// </summary>
[RequireComponent(typeof(PathFollower))]
public class TutorialFinger : MonoBehaviour
{
    /// <summary>
    /// The tap-and-hold hint, shown and hidden by LevelController.Tutorial.
    /// </summary>
    public GameObject tapAndHold;

    private PathFollower pathFollower;

    public bool FingerMovementCompleted => pathFollower.completed;

    private void Awake()
    {
        pathFollower = GetComponent<PathFollower>();
    }

    /// <summary>
    /// The finger is down at its own position while the path runs.
    /// </summary>
    public PlayerController.PlayerInput ReadInput()
    {
        return new PlayerController.PlayerInput()
        {
            fingerDown = !FingerMovementCompleted, fingerPos = transform.position
        };
    }
}
