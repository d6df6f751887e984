/*
 * Asset that pairs a resource type with the value it adds when collected.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Resource_NAME", menuName = "Resource", order = 1)]
public class ResourceData : ScriptableObject
{
    public ResourceType resourceType;
    public int value;
}
