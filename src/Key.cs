/*
 * Shows a key tied to a CheckPoint. KeySystem sets Selected when the player's rope crosses the
 * key, which recolors the sprite and spins it; when deselected, the sprite turns back upright.
 */
using UnityEngine;

public class Key : MonoBehaviour {
    /// <summary>
    /// Must be assigned, because KeySystem.Init reads its instance ID and throws on null.
    /// </summary>
    public CheckPoint checkPoint;

    [SerializeField] SpriteRenderer keySpriteRenderer;
    [SerializeField] Color selectedColor;
    [SerializeField] Color unSelectedColor;

    private void Awake() {
        if(checkPoint == null) {
            Debug.LogError("PLEASE ASSIGN A CHECKPOINT TO THE KEY");
        }

        // Goes through the setter so the sprite starts in the unselected color.
        Selected = false;
    }

    /// <summary>
    /// In the editor, draws a yellow line from the key to its checkpoint.
    /// </summary>
    private void OnDrawGizmos() {
        if (checkPoint == null) {
            Debug.LogError("PLEASE ASSIGN A CHECKPOINT TO THE KEY");
            return;
        }

        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.position, checkPoint.transform.position);
    }

    private bool selected;
    public bool Selected {
        get {
            return selected;
        }
        // Recolors on every assignment, including repeated ones, since KeySystem.Step assigns each
        // key on every call.
        set {
            if (value) {
                keySpriteRenderer.color = selectedColor;
            }
            else {
                keySpriteRenderer.color = unSelectedColor;
            }

            selected = value;
        }
    }

    void Update()
    {
        if(Selected)
        {
            // Spins about the x axis at 300 degrees per second. Once deselected, the sprite
            // rotates back toward identity at the same rate.
            keySpriteRenderer.transform.Rotate(Vector3.left, Time.deltaTime * 300f); }
            else
            {
            keySpriteRenderer.transform.localRotation = Quaternion.RotateTowards(keySpriteRenderer.transform.localRotation, Quaternion.identity,Time.deltaTime*300f);


        }
    }
}
