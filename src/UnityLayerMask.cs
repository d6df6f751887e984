// Layer numbers, as set in the project's tag manager
public enum UnityLayerMask
{
    NOT_SELECTABLE = 8,
    SELECTABLE = 9
}
