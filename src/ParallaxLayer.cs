/*
 * Shifts each listed transform horizontally by a fraction of the camera's offset from that
 * transform's starting position.
 */
using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
    [Range(0.0f, 1.0f)]
    public float strength = 0;

    public Transform[] transforms;
    
    private Vector3[] positions;

    private Camera cam;
    
    private void Start() {
        cam = Camera.main;

        // Start positions are cached once and every Update works from them, so offsets never build
        // up.
        positions = new Vector3[transforms.Length];
        for (int i = 0; i < transforms.Length; i++) {
            positions[i] = transforms[i].position;
        }
    }

    private void Update() {
        for (int i = 0; i < positions.Length; i++) {
            Vector3 positionOffset = cam.transform.position - positions[i];

            positionOffset.y = 0;
            positionOffset.z = 0;
            
            // A strength of 0 keeps the object at its start and 1 follows the camera's x exactly;
            // with start x 10, camera x 20 and strength 0.5 it sits at 15.
            transforms[i].position = positions[i] + positionOffset * strength;

        }
    }
}
