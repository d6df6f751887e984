/*
 * Asset that holds the run's counters and timing, shared by the game manager, HUD, landslide and
 * game-over screen.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "GameData", menuName = "GameData", order = 2)]
public class GameData : ScriptableObject
{
    public int maxScore;

    public float coalValue;
    public int diamondValue;
    public int goldValue;
    public int points;

    public DateTime startTime;
    public DateTime endTime;
    [HideInInspector]
    public bool start;

    /// <summary>
    /// Clears the per-run counters but keeps maxScore, startTime and endTime.
    /// </summary>
    public void Reset() {
        coalValue = 0f;
        points = 0;
        diamondValue = 0;
        goldValue = 0;
        start = false;
    }
}
