/*
 * Outline and action hub for an object the ray can target. The selected state is pushed to its
 * material's "_outlineActive" each frame. Actions are forwarded to the Usable on the same object,
 * with its own sound if it has a SoundPlayerComponent.
 */
using UnityEngine;

public class Selectionnable : MonoBehaviour
{
    public bool outlineActive = false;
    public MeshRenderer meshRenderer;

    private SoundPlayerComponent soundPlayer;

    public bool pickaxeAction = false;

    void Start()
    {
        soundPlayer = GetComponent<SoundPlayerComponent>();

        if (!meshRenderer) {
            meshRenderer = GetComponent<MeshRenderer>();
        }
    }

    void Update()
    {
        if (meshRenderer != null)
        {
            // Accessing .material gives this renderer its own material instance, so the outline
            // does not affect other objects.
            meshRenderer.material.SetFloat("_outlineActive", outlineActive ? 1 : 0);
        }
    }

    public void SetSelected(bool selected)
    {
        outlineActive = selected;
    }

    public void UseAction1()
    {
        // Requires a Usable on the same GameObject.
        GetComponent<Usable>().UseAction1();

        if (soundPlayer) {
            soundPlayer.Play();
        }
    }

    public void UseAction2()
    {
        GetComponent<Usable>().UseAction2();

        if (soundPlayer) {
            soundPlayer.Play();
        }
    }
}
