/*
 * Bobs a UI element vertically around its start position on a sine wave; with a frequency of 1,
 * one cycle takes about 6.28 seconds.
 */
using UnityEngine;

public class WobbleComponent : MonoBehaviour
{
    public float amplitude = 1.0f; 
    public float frequency = 1.0f;

    private RectTransform rt;
    private Vector3 startPosition;

    void Start() {
        rt = GetComponent<RectTransform>();
        startPosition = rt.localPosition;
    }

    void Update() {
      rt.localPosition = startPosition + new Vector3(0, amplitude * Mathf.Sin(frequency * Time.time));
    }
}
