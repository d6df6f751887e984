/*
 * Plays the AudioSource on the same object, which must be present.
 */
using UnityEngine;

public class SoundPlayerComponent : MonoBehaviour
{
    public void Play()
    {
        GetComponent<AudioSource>().Play();
    }
}
