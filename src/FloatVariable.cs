/*
 * Asset-held float that several components can share and read; the overloads either take a raw
 * number or copy or add another FloatVariable's current value.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Variable/FloatVariable")]
public class FloatVariable : ScriptableObject
{
    public float Value;

    public void SetValue(float value)
    {
        Value = value;
    }

    public void SetValue(FloatVariable value)
    {
        Value = value.Value;
    }

    public void Add(float amount)
    {
        Value += amount;
    }

    public void Add(FloatVariable amount)
    {
        Value += amount.Value;
    }
}
