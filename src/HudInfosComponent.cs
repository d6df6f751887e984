/*
 * Writes coal and score to the HUD text. It compares cached copies with gameData every frame and
 * calls SetText only when a value has changed.
 */
using UnityEngine;
using TMPro;

public class HudInfosComponent : MonoBehaviour
{
    [Header("References")]
    public TextMeshProUGUI coalTxt;
    public TextMeshProUGUI scoreTxt;

    [Header("Datas")]
    public GameData gameData;

    // internal
    public float coalValue = -1f;
    public int diamondValue = -1;
    public int goldValue = -1;
    public int points = -1;

    void Start() {
        GenerateHud();
    }

    void Update() {
        GenerateHud();
    }

    void GenerateHud() {
        if (coalValue != gameData.coalValue) {
            coalValue = gameData.coalValue;
            // Rounded up, so 0.2 coal still shows as "Coal x1".
            coalTxt.SetText("Coal x" + Mathf.CeilToInt(coalValue));
        }

        if (points != gameData.points) {
            points = gameData.points;
            scoreTxt.SetText(gameData.points.ToString());
        }
    }
}
