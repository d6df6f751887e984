/*
 * Runs the game rules for a session. It subscribes to resource collection and to leaving the start
 * area. It burns coal each frame according to the train's speed level and lets Quit return to the
 * menu. gameData is reset in Start because it is a ScriptableObject asset whose values stay in
 * memory across scene loads. Events are unsubscribed in OnDestroy because they are static.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameData gameData;
    public TrainComponent trainComponent;

    bool start = false;

    void Start()
    {
        Resource.OnCollectResource += OnCollectResource;
        LeaveStart.OnLeaveStart += OnLeaveStartSection;

        gameData.Reset();
    }

    void Update()
    {
        // consumption is per minute. For example, a consumption of 6 removes 0.1 coal per second.
        gameData.coalValue -= trainComponent.targetSpeed.consumption * Time.deltaTime / 60f;
        
        // clamp value
        if (gameData.coalValue < 0f) {
            gameData.coalValue = 0f;
        }

        if (Input.GetButtonDown("Quit")) {
            SceneManager.LoadScene("Menu");
        }
    }
 
    void OnDestroy()
    {
        Resource.OnCollectResource -= OnCollectResource;
        LeaveStart.OnLeaveStart -= OnLeaveStartSection;
    }

    private void OnCollectResource(ResourceData data)
    {
        // Coal adds its value to the fuel; diamond and gold add one to their count and their value
        // to points.
        switch(data.resourceType) {
            case ResourceType.COAL:
                gameData.coalValue += data.value;
                break;

            case ResourceType.DIAMOND:
                gameData.diamondValue++;
                gameData.points += data.value;
                break;

            case ResourceType.GOLD:
                gameData.goldValue++;
                gameData.points += data.value;
                break;
        }
    }

    /// <summary>
    /// Records the start time and sets gameData.start, which LandslideComponent waits for before
    /// moving.
    /// </summary>
    private void OnLeaveStartSection()
    {
        // start the timer when game starts
        if (!start) {
            gameData.startTime = DateTime.Now;
            gameData.start = true;
        }
    }
}
