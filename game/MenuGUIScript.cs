/*
 * Unity main-menu component drawn with the immediate-mode GUI, so OnGUI redraws every control and
 * handles clicks on each call. Start loads the stored level, best score, best time and points from
 * PlayerPrefs. The play button loads the gameRoom scene, and the downgrade button lowers the
 * stored level. Hovering a button fills an info line, and the controller flag keeps a downgrade
 * error visible until the mouse leaves both buttons.
 */
using System;
using Assets.Scripts.Global;
using UnityEngine;

public class MenuGUIScript : MonoBehaviour
{
    public string kongregate;

    /// <summary>
    /// The same rectangles drive both the buttons and the hover checks, so moving a button moves
    /// its hover text with it.
    /// </summary>
    private readonly Rect playButtonRect = new Rect(24, 245, 90, 90);
    private readonly Rect downgradeButtonRect = new Rect(166, 363, 112, 64);

    public GUISkin guiSkin, secondaryGuiSkin, ternaryGuiSkin, versionGuiSkin, titleGuiSkin;

    private string errorText;
    private string infoText;
    private int playerLevel;
    private int highScore;
    private double highScoreTime;
    private int points;
    private bool controller;

    void Start()
    {
        QualitySettings.currentLevel = QualityLevel.Good;
        Screen.lockCursor = false;
        controller = false;

        /* load user data */
        playerLevel = PlayerPrefs.GetInt("level", 0);
        // Scores are stored as strings and parsed back; a stored value that is not a number makes
        // Parse throw.
        highScore = int.Parse(PlayerPrefs.GetString("highScore", "0"));
        // The best time is stored as a frame count and divided by the frame rate to give seconds;
        // for example, 3000 frames at 50 give 60 s.
        highScoreTime = double.Parse(PlayerPrefs.GetString("highScoreTime", "0")) / Params.FIXED_FRAMERATE;
        points = PlayerPrefs.GetInt("points", 0);
    }

    void OnLevelWasLoaded()
    {
        QualitySettings.currentLevel = QualityLevel.Good;
    }

    void OnGUI()
    {
        GUI.skin = guiSkin;
        var labelStyle = ternaryGuiSkin.GetStyle("Label");
        var mousePosition = Event.current.mousePosition;

        GUI.Label(new Rect(400, 50, 150, 40), "FOOSACK", titleGuiSkin.GetStyle("Label"));
        GUI.Label(new Rect(420, 80, 150, 40), "ver. 1.3", versionGuiSkin.GetStyle("Label"));

        if (GUI.Button(playButtonRect, "PLAY"))
        {
            Application.LoadLevel("gameRoom");
        }
        if (!controller && playButtonRect.Contains(mousePosition))
        {
            errorText = string.Empty;
            infoText = "GET ON THE NEXT LEVEL BY BEATING COMPUTER IN FOOSBALL - SCORE 5 GOALS TO WIN THE MATCH.";
        }
        if (!controller && downgradeButtonRect.Contains(mousePosition))
        {
            errorText = string.Empty;
            infoText = "IF IT'S TOO DIFFICULT FOR YOU TO PLAY ON THE CURRENT LEVEL, YOU CAN DECREASE IT.";
        }
        if (!hoverSomeButton())
        {
            infoText = string.Empty;
            controller = false;
        }

        if (GUI.Button(downgradeButtonRect, "DOWNGRADE", secondaryGuiSkin.GetStyle("Button")))
        {
            // Level 0 is the floor; a downgrade also resets the saved and shown best score and
            // time.
            if (playerLevel > 0)
            {
                playerLevel--;
                PlayerPrefs.SetInt("level", playerLevel);
                // clear score on level down
                PlayerPrefs.SetString("highScore", "0");
                PlayerPrefs.SetString("highScoreTime", "0");
                highScore = 0;
                highScoreTime = 0;
            }
            else
            {
                // Setting controller stops the hover branches from replacing this error until the
                // pointer leaves both buttons.
                controller = true;
                infoText = string.Empty;
                errorText = "IT IS NOT POSSIBLE TO DOWNGRADE FROM THIS LEVEL!";
            }
        }

        GUI.Label(new Rect(320, 384, 100, 50), "level");
        GUI.Label(new Rect(400, 384, 100, 50), playerLevel + string.Empty, labelStyle);
        GUI.Label(new Rect(305, 443, 100, 50), "level best \n (goals)");
        GUI.Label(new Rect(400, 450, 100, 50), highScore + " for " + Math.Round(highScoreTime) + "s", labelStyle);
        GUI.Label(new Rect(315, 517, 100, 50), "points");
        GUI.Label(new Rect(400, 517, 100, 50), points + string.Empty, labelStyle);

        // Info and error text share one rectangle, drawn in two styles; each hover empties the
        // error text, and a failed downgrade empties the info text.
        Rect info = new Rect(20, 359, 120, 400);
        GUI.Label(info, infoText);
        GUI.Label(info, errorText, secondaryGuiSkin.GetStyle("Label"));
    }

    private bool hoverSomeButton()
    {
        Vector2 mousePosition = Event.current.mousePosition;
        if (playButtonRect.Contains(mousePosition) || downgradeButtonRect.Contains(mousePosition))
        {
            return true;
        }
        return false;
    }
}
