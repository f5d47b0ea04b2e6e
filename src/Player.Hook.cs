/*
 * Part of Player that drags the rope hook with a finger. HandleInput starts dragging only when a
 * press lands within 1 unit of the hook and keeps dragging until release. MoveRope walks from the
 * last settled hook position toward the finger in 0.25-unit steps and stops at the first step that
 * cannot be made. Each step casts a small circle against shapeMask. A free step moves directly,
 * while a hit asks the Shape2D for a path around it, used only if raycasts find its segments
 * clear. ApplyMovement moves and turns the hook only when the rope's mover accepts the point.
 */
using System.Collections.Generic;
using UnityEngine;
using Pelnelin;
using UnityEngine.Serialization;

public partial class Player : MonoBehaviour {
    [SerializeField]
    private Color ropeCanMoveColor = new Color();

    [SerializeField]
    private Color ropeCanMoveAndSendColor = new Color();
    
    [SerializeField]
    private Color ropeStoppedColor = new Color();

    [SerializeField]
    private SpriteRenderer hookSpriteRenderer = null;

    public Rope rope = null;

    public Transform hookTransform = null;

    private Vector2 oldRopePos;

    private bool moveRopeByInput = false;

    public LayerMask shapeMask;

    private void Start()
    {
        oldRopePos = hookTransform.transform.position;
    }

    public void HandleInput(PlayerController.PlayerInput input, out bool insideRadius)
    {
        if (input.fingerDown) {
            // The distance check only starts capture; once captured, the finger may move farther
            // away and dragging continues until fingerDown is false.
            if ((input.fingerPos - (Vector2) hookTransform.position).magnitude < 1.0f) {
                moveRopeByInput = true;
            }
        } else {
            moveRopeByInput = false;
        }

        if (moveRopeByInput) {
            MoveRope(input.fingerPos);
        }
        
        // This reports whether dragging is active, not just this frame's distance check.
        insideRadius = moveRopeByInput;
    }

    public void SetupRope(Vector2 startPos, Vector2 endPos)
    {
        moveRopeByInput = false;
        rope.SetupRope(startPos, endPos);
        hookTransform.position = endPos;
        // Resetting this makes the next drag start from the new rope end.
        oldRopePos = endPos;
    }

    public void MoveRope(Vector2 destination) {
        // Starting from oldRopePos, the hook's last accepted point, keeps a blocked move from
        // skipping ahead.
        var currentPos = oldRopePos;
        
        var diff = destination - currentPos;
        var length = diff.magnitude;
        diff.Normalize();

        var step = diff * 0.25f;

        // A distance of 0.6 gives two 0.25 steps and then a final 0.1 step. A zero distance runs
        // no steps.
        while (length > 0) {
            if (length > 0.25f) {
                length -= 0.25f;
                destination = currentPos + step;

                if (!MoveRopeStep(currentPos, destination)) {
                    break;
                }

                currentPos = destination;
            } else {
                step = diff * length;
                destination = currentPos + step;
                // The result of the final partial step does not matter, since the loop ends either
                // way.
                MoveRopeStep(currentPos, destination);
                break;
            }
        }

        // The hook transform moves only on accepted movement, so this holds the last accepted
        // point.
        oldRopePos = hookTransform.position;
    }

    private bool MoveRopeStep(Vector2 currentPos, Vector2 destination) {
        var inputDir = destination - currentPos;

        var hitResult = Physics2D.CircleCast(currentPos, 0.1f, inputDir, inputDir.magnitude, shapeMask.value);

        if (hitResult.collider == null) {
            return ApplyMovement(destination);
        }
        
        var shape = hitResult.collider.GetComponent<Shape2D>();
        // A collider on shapeMask without a Shape2D blocks the step.
        if (shape == null) {
            Debug.Log(hitResult.collider.gameObject.name);
            return false;
        }

        // The buffer is shared across steps, so it is cleared before each fill.
        pathBuffer.Clear();
        shape.GetInputPath(currentPos, destination, pathBuffer);

        // Points are applied in order once the path is clear, and the step counts as made even if
        // the mover rejects some of them.
        if (IsPathSafe(pathBuffer)) {
            for (int i = 0; i < pathBuffer.Count; i++) {
                ApplyMovement(pathBuffer[i]);
            }

            return true;
        }
        
        return false;
    }
    
    private readonly List<Vector2> pathBuffer = new List<Vector2>();

    private bool IsPathSafe(List<Vector2> path) {
        for (int i = 0; i < path.Count - 1; i++) {
            var dir = path[i + 1] - path[i];
            // Each checked segment is drawn in red for 5 seconds while debugging.
            Debug.DrawLine(path[i], path[i + 1], Color.red, 5);
            var hitResult = Physics2D.Raycast(path[i], dir, dir.magnitude, shapeMask.value);
            if (hitResult.collider != null) {
                return false;
            }
        }

        return true;
    }

    private bool ApplyMovement(Vector2 newPos) {
        if (rope.ropeMover.MoveRope(newPos)) {
            // The hook's up axis is turned to point from the new position toward the rope's last
            // node.
            var inputDir =  rope.ropeData.LastNodePos - newPos; 
            float angle = Vector2.SignedAngle(Vector2.up,  inputDir);
            hookTransform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
            hookTransform.position = newPos;
            
            return true; 
        }

        return false;
    }

    public void SetRopeState(RopeStateMachine.RopeState ropeState) {
        if (ropeState == RopeStateMachine.RopeState.CanMoveAndCanSend) {
            // The hook shows the state color at 0.75 alpha while the rope line uses it fully. Any
            // state other than the two checked uses the stopped color.
            hookSpriteRenderer.color = ropeCanMoveAndSendColor.ChangeAlpha(0.75f);
            rope.lineRenderer.startColor = ropeCanMoveAndSendColor;
            rope.lineRenderer.endColor = ropeCanMoveAndSendColor;
        } else if (ropeState == RopeStateMachine.RopeState.CanMove) {
            hookSpriteRenderer.color = ropeCanMoveColor.ChangeAlpha(0.75f);
            rope.lineRenderer.startColor = ropeCanMoveColor;
            rope.lineRenderer.endColor = ropeCanMoveColor;
        } else {
            hookSpriteRenderer.color = ropeStoppedColor.ChangeAlpha(0.75f);
            rope.lineRenderer.startColor = ropeStoppedColor;
            rope.lineRenderer.endColor = ropeStoppedColor;
        }
    }
}
