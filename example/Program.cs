/*
 * Drives the game from a script on standard input. It registers the scene builders, loads Main,
 * then echoes each non-blank line and runs it through Commands, printing whatever the command
 * returns. Lines starting with # are echoed but not run, so they act as remarks in the script. The
 * loop stops at end of input, on quitting, or once the Menu scene has loaded.
 */
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part of Unity: loads the Main scene, then runs frames from the commands read on standard input.
GameData gameData = ScriptableObject.CreateInstance<GameData>();
Scenes.Register(gameData);
bool ended = false;
// ended follows the latest scene load, so loading any scene other than Menu sets it back to false,
// even after a quit.
SceneManager.sceneLoaded += name => { Console.WriteLine("-- scene " + name); ended = name == "Menu"; };
Application.quitting += () => { Console.WriteLine("-- quit"); ended = true; };
Commands.Load("Main");
string line;
while (!ended && (line = Console.ReadLine()) != null)
{
    if (line.Trim() == "") continue;
    Console.WriteLine("> " + line);
    if (!line.StartsWith("#")) Console.Write(Commands.Run(line));
}

public static class Commands
{
    // Loads the scene at the end of one frame, then runs its first frame.
    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        Engine.Frame();
        // Loading takes effect at the end of the first Frame, so the new objects get Awake, Start
        // and their first updates only in the second.
        Engine.Frame();
    }

    // Runs one command and returns what it shows.
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait":
                for (int i = 0; i < Number(1); i++) Engine.Frame();
                return "";
            case "press":
                Input.buttonsDown.Add(words[1]);
                // press and mouse fall through to the single Frame below, and Frame clears Input
                // at its end, so the button or mouse move lasts exactly one frame.
                break;
            case "mouse":
                Input.axes["Mouse X"] = Number(1);
                Input.axes["Mouse Y"] = Number(2);
                break;
            case "walk":
                for (int i = 0; i < Number(3); i++)
                {
                    // The axes are set again before every frame because each Frame clears them;
                    // "walk 0 1 10" walks forward for 10 frames.
                    Input.axes["Horizontal"] = Number(1);
                    Input.axes["Vertical"] = Number(2);
                    Engine.Frame();
                }
                return "";
            case "show":
                return Screen();
            default:
                return "unknown command: " + line + "\n";
        }
        Engine.Frame();
        return "";
    }

    // The scene's texts and the HUD icon that is shown.
    public static string Screen()
    {
        string screen = "";
        foreach (TextMeshProUGUI text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
            screen += text.gameObject.name + ": " + text.text?.TrimEnd().Replace("\r\n", " / ") + "\n";
        HudComponent hud = UnityEngine.Object.FindObjectOfType<HudComponent>();
        if (hud)
            foreach (GameObject icon in new[] { hud.pickaxe.gameObject, hud.getIn.gameObject, hud.getOut.gameObject, hud.speed.gameObject, hud.pointer.gameObject, hud.coalMissing })
                if (icon.activeSelf) screen += "icon: " + icon.name + "\n";
        return screen;
    }
}
