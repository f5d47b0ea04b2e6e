/*
 * Stores a bounds rectangle in local space, drawn as a magenta gizmo; WorldBounds moves only its
 * position into world space and uses the size as is.
 */
using UnityEngine;

public class MissionWall : MonoBehaviour
{
    [SerializeField]
    private Rect missionBounds;
    public GameObject missionCompleteArrow;
    public GameObject playerBlock;

    public Rect WorldBounds
    {
        get { return new Rect(transform.TransformPoint(missionBounds.position), missionBounds.size); }
    }
    
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireCube(transform.TransformPoint(missionBounds.center), missionBounds.size);
    }
}
