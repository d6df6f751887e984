/*
 * Builds the cave track as a chain of section prefabs joined end to start, creating sections ahead
 * of the cart and destroying those behind the landslide. Start aligns any sections already in the
 * scene, starting at the first cart, and numbers them from 0. After that, Update runs every 10
 * frames. It reads the player and landslide flags that each SectionComponent sets from its
 * triggers and prunes the list. It then tops the chain up so the newest section stays at least
 * three indices past the cart's section. sectionIndex values rise by one along the list, because
 * nextIndex only grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaveGenComponent : MonoBehaviour
{
    // config
    public List<SectionComponent> caveSectionPrefabs = new List<SectionComponent>();
    /// <summary>
    /// Minimum gap between the cart's section index and the newest section's index that
    /// GenerateEnoughSections maintains.
    /// </summary>
    private static readonly int SECTIONS_VISIBLE_AROUND = 3;

    //internal
    public List<SectionComponent> caveSectionInstances = new List<SectionComponent>();

    /// <summary>
    /// Read by GenerateEnoughSections; it stays 0 until a section reports the player inside.
    /// </summary>
    private int currentCartSection; //the current section number in which the cart is located
    private int currentLandslideSection;

    // Authored
    private int nextIndex;
    public CartComponent firstCart;

    void Start()
    {
        CartComponent[] carts = FindObjectsOfType<CartComponent>();
        foreach (CartComponent cart in carts)
        {
            if (cart.isFirstCart) {
                firstCart = cart;
                break;
            }
        }

        if (firstCart == null) {
            Debug.LogError("No first cart found!!!");
        }

        // Pre-placed sections are chained in list order: the first is attached to the first cart
        // and each later one to the end of the one before it.
        if (caveSectionInstances.Count > 0)
        {
            SectionComponent previousSection = null;
            foreach (SectionComponent caveSectionInstance in caveSectionInstances)
            {
                this.AlignSectionWith(caveSectionInstance, previousSection);

                caveSectionInstance.sectionIndex = nextIndex++;
                previousSection = caveSectionInstance;
            }
        }
        GenerateEnoughSections();
    }

    void Update()
    {
        // Sections are pruned only on every tenth frame, not on every frame.
        if (Time.frameCount % 10 == 0) // every 10 frames
        {
            List<SectionComponent> newList = new List<SectionComponent>();
            foreach (SectionComponent item in caveSectionInstances)
            {
                // Update cart section
                if (item.isPlayerInside)
                {
                    currentCartSection = item.sectionIndex;
                }

                if (item.isLandslideInside)
                {
                    currentLandslideSection = item.sectionIndex;
                }

                // Keep sections from the one just behind the landslide onwards
                if (item.sectionIndex >= currentLandslideSection - 1)
                {
                    newList.Add(item);
                }
                else // Delete section behind landslide
                {
                    Destroy(item.gameObject);
                }
            }
            caveSectionInstances = newList;
            GenerateEnoughSections();
        }
    }

    // Create new sections to match the sections needed to be visible
    private void GenerateEnoughSections()
    {
        int watch = 0;
        while (watch++ < 10 && (LatestSection() == null || currentCartSection > LatestSection().sectionIndex - SECTIONS_VISIBLE_AROUND))
        {
            GenerateNextSection();
        }
    }

    private void GenerateNextSection()
    {

        // Spawned at the origin under this object; AlignSectionWith then sets its final pose.
        var newSection = Instantiate(caveSectionPrefabs[nextIndex % caveSectionPrefabs.Count], Vector3.zero, Quaternion.identity, transform);
        newSection.sectionIndex = nextIndex++;

        // Must run before the Add below, so that LatestSection still returns the previous section
        // rather than the new one.
        this.AlignSectionWith(newSection, this.LatestSection());

        caveSectionInstances.Add(newSection);
    }

    /// <summary>
    /// Places newSection so that its startTransform sits on the previous section's endTransform, or
    /// on the first cart when previous is null, with the forward directions matching.
    /// </summary>
    public void AlignSectionWith(SectionComponent newSection, SectionComponent previousSection)
    {
        Transform newSectionConnectingPoint;
        Transform previousSectionConnectingPoint;
        if (previousSection != null)
        {
            newSectionConnectingPoint = newSection.startTransform;
            previousSectionConnectingPoint = previousSection.endTransform;
        }
        else
        {
            newSectionConnectingPoint = newSection.startTransform;
            previousSectionConnectingPoint = firstCart.transform;
        }

        // The rotation that turns the start point's current forward onto the target's forward is
        // assigned as the section's whole rotation.
        newSection.transform.rotation = Quaternion.FromToRotation(newSectionConnectingPoint.forward, previousSectionConnectingPoint.forward);


        // Vector3 inequality in Unity is approximate. If the up vectors still differ after the
        // rotation, the section is turned 180 degrees about the joint's forward axis.
        if (newSectionConnectingPoint.up != previousSectionConnectingPoint.up)
        {
            newSection.transform.RotateAround(newSectionConnectingPoint.position, newSectionConnectingPoint.forward, 180);
        }
        
        // Done last, after both rotations, so that the start point's position is read in its final
        // orientation.
        newSection.transform.position += previousSectionConnectingPoint.position - newSectionConnectingPoint.position;
    }

    /// <summary>
    /// Returns null for an empty list, which GenerateEnoughSections treats as a reason to generate.
    /// </summary>
    public SectionComponent LatestSection()
    {
        if (caveSectionInstances.Count == 0) return null;
        return caveSectionInstances[caveSectionInstances.Count - 1];
    }
}
