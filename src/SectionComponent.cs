/*
 * Flags whether the player or the landslide is inside this section's trigger, for CaveGenComponent
 * to read. The start and end points are where neighbouring sections are joined.
 */
using UnityEngine;

public class SectionComponent : MonoBehaviour
{
    public Transform startTransform;
    public Transform endTransform;
    public int sectionIndex;
    public bool isPlayerInside;
    public bool isLandslideInside;

    void OnTriggerEnter(Collider other)
    {
        // Tags are "Player" and "LandSlide"; each flag is a single bool, so any exit of a matching
        // collider clears it.
        if (other.CompareTag("Player")) {
            isPlayerInside = true;
        } else if (other.CompareTag("LandSlide")) {
            isLandslideInside = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) {
            isPlayerInside = false;
        } else if (other.CompareTag("LandSlide")) {
            isLandslideInside = false;
        }
    }
}
