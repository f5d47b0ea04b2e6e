/*
 * Plays the attached AudioSource each time the object is enabled, if SoundManager.SoundOn is set,
 * with a random pitch from 0.9 to 1.1.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayOnEnable : MonoBehaviour {
    private AudioSource source;

    private void Awake() {
        source = GetComponent<AudioSource>();
    }

    private void OnEnable() {
        if (SoundManager.SoundOn) {
            source.pitch = Random.Range(0.9f, 1.1f);
            source.Play();
        }
    }
}
