/*
 * Settings for one train speed level; GameManager reads consumption as coal used per minute.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpeedLevel_", menuName = "SpeedLevelData", order = 3)]
public class SpeedLevelData : ScriptableObject
{
    public float maxSpeed;
    public float consumption;
    public float rotation;
}
