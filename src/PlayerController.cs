/*
 * Tracks one finger each frame. It converts the screen position to world space with the main
 * camera and keeps a held flag, which is set by a press not over UI and cleared by a release.
 * ReadInput returns a snapshot, and Reset clears the flag.
 */
using Pelnelin;
using UnityEngine;

public class PlayerController : MonoBehaviour {
    public struct PlayerInput {
        public bool fingerDown;
        public Vector2 fingerPos;
    }

    private Camera cam;

    private Vector2 fingerPos = default;
    private bool fingerDown = false;

    public PlayerInput ReadInput() {
        return new PlayerInput() {
            fingerDown = fingerDown, fingerPos = fingerPos
        };
    }

    private void Awake() {
        cam = Camera.main;
    }

    private void Update() {
        // The position updates every frame, whether or not the finger is down.
        fingerPos = cam.ScreenToWorldPoint(DalInput.FingerScreenPos());

        // A press that starts over UI is ignored, but once set the flag stays until a release
        // anywhere.
        if (!DalInput.IsOnUI() && DalInput.IsFingerDown()) {
            fingerDown = true;
        }

        if (DalInput.IsFingerUp()) {
            fingerDown = false;
        }
    }

    public void Reset() {
        fingerDown = false;
    }
}
