/*
 * A lever that steps the train through speedLevels, slowest first. Action 1 raises the level
 * unless coalValue is at or below zero, in which case it shows the coal-missing icon instead;
 * action 2 lowers the level.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpeedControler : Usable
{
    public TrainComponent train;
    public List<SpeedLevelData> speedLevels = new List<SpeedLevelData>(); // slowest first

    private int currentLevel = 0;
    private HudComponent hud;

    void Start()
    {
        hud = FindObjectOfType<HudComponent>();
        // Applying level 0 in Start gives the train a targetSpeed before it ever moves.
        SetLevel(currentLevel);
    }

    // faster
    public override void UseAction1()
    {
        if (train.gameData.coalValue <= 0f) {
            hud.ShowContextualIcon(HudContextualIcon.COAL_MISSING);
            return;
        }

        SetLevel(currentLevel + 1);
    }

    // slower
    public override void UseAction2()
    {
        SetLevel(currentLevel - 1);
    }

    private void SetLevel(int level)
    {
        // With 3 levels, 2 + 1 stays at 2 and 0 - 1 stays at 0. speedLevels needs at least one
        // entry, or the range 0 to -1 fails.
        currentLevel = Mathf.Clamp(level, 0, speedLevels.Count - 1);
        train.targetSpeed = speedLevels[currentLevel];
    }
}
