/*
 * Settings for generating ore veins: a probability per type, how full a vein is, and the prefabs
 * to pick from. The two lookups map a ResourceType to the fill value or a random prefab.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "VeinConstants", menuName = "VeinConstants", order = 1)]
public class VeinConstantsData : ScriptableObject
{
    [Header("Probabilities")]
    public float coalVeinProbability = 0.1f;
    public float goldVeinProbability = 0.05f;
    public float diamondVeinProbability = 0.02f;

    [Header("Vein contents")]
    public float coalVeinFillPercentage = 0.7f;
    public float goldVeinFillPercentage = 0.4f;
    public float diamondVeinFillPercentage = 0.5f;

    [Header("Prefabs")]
    public List<GameObject> coalPrefabs;
    public List<GameObject> goldPrefabs;
    public List<GameObject> diamondPrefabs;

    /// <summary>
    /// Types other than coal, gold and diamond get 0.
    /// </summary>
    public float GetFillPercentage(ResourceType resourceType) {
        switch(resourceType) {
            case ResourceType.COAL:
                return coalVeinFillPercentage;
            case ResourceType.GOLD:
                return goldVeinFillPercentage;
            case ResourceType.DIAMOND:
                return diamondVeinFillPercentage;
            default:
                return 0.0f;
        }
    }

    /// <summary>
    /// The integer Random.Range excludes its maximum, so the index is in [0, Count). Other types
    /// return null.
    /// </summary>
    public GameObject GetRandomPrefab(ResourceType resourceType) {
        switch(resourceType) {
            case ResourceType.COAL:
                return coalPrefabs[Random.Range(0, coalPrefabs.Count)];
            case ResourceType.GOLD:
                return goldPrefabs[Random.Range(0, goldPrefabs.Count)];
            case ResourceType.DIAMOND:
                return diamondPrefabs[Random.Range(0, diamondPrefabs.Count)];
            default:
                return null;
        }
    }
}
