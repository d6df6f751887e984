/// <summary>
/// Names the contextual HUD icons; SpeedControler asks for COAL_MISSING when the coal is gone.
/// </summary>
public enum HudContextualIcon
{
    NONE,
    PICKAXE,
    GET_IN,
    GET_OUT,
    SPEED,
    COAL_MISSING
}
