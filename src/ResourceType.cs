/// <summary>
/// The three kinds of resource; Scenes values them at 5, 10 and 50.
/// </summary>
public enum ResourceType
{
    COAL,
    GOLD,
    DIAMOND
}
