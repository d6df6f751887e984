/*
 * Shows the end-of-run summary. It updates the best score, frees the cursor that MouseLook locked,
 * and writes the stats into one text block. It also sends Action1, Action2 or Restart to a scene
 * and Quit to exit.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameOver : MonoBehaviour
{
    public GameData gameData;
    public TextMeshProUGUI scoreTxt;

    void Start()
    {
        if (gameData.points > gameData.maxScore) {
            gameData.maxScore = gameData.points;
        }

        Cursor.lockState = CursorLockMode.None;

        TimeSpan timePlaying = gameData.endTime.Subtract(gameData.startTime);
        // Minutes and Seconds are components of the span, so 125 seconds shows as "2m 5s".
        string timeText = timePlaying.Minutes + "m " + timePlaying.Seconds + "s\r\n";

        // An unstarted run keeps an empty line, so the values below stay on their rows.
        if (!gameData.start)
            timeText = "\r\n";

        // One value per line in a fixed order: points, time, diamonds, gold, an empty line, then
        // the best score.
        scoreTxt.SetText(
            gameData.points
            + "\r\n"
            + timeText
            + gameData.diamondValue
            + "\r\n"
            + gameData.goldValue
            + "\r\n"
            + "\r\n"
            + gameData.maxScore
            + "\r\n"
            );
    }

    void Update()
    {
        if (Input.GetButtonDown("Quit")) {
            Application.Quit();
        }

        if (Input.GetButtonDown("Action1") || Input.GetButtonDown("Action2")) {
            SceneManager.LoadScene("Menu");
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene("Main");
    }

    public void Quit()
    {
        Application.Quit();
    }
}
