/*
 * Draws the in-game HUD through Unity's immediate-mode OnGUI: time, scores, level, an event board,
 * speed sliders, an invert toggle, graphics quality and a menu button. State is shared with other
 * scripts through public static fields. SkillFactory writes levelText, and the sliders,
 * invertRotation, mouseWithinControl and actualFramerate are exposed for other code to read. Start
 * restores settings from PlayerPrefs and applies the stored quality. OnGUI redraws on every GUI
 * event, recomputes mouseWithinControl first, and persists changes either immediately or only
 * through the save buttons.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Steering;
using UnityEngine;

public class GuiScript : MonoBehaviour
{
   public GUISkin guiSkin;
   public GUISkin secondaryGuiSkin;
   public GUISkin ternaryGuiSkin;
   public static string infoBoardText;
   public static string playerScoreText;
   public static string computerScoreText;
   public static string eventText;
   public static string timeText;
   public static string levelText;
   /// <summary>
   /// Recomputed at the start of each OnGUI call by isMouseWithin. It is true while the pointer is
   /// inside any control zone.
   /// </summary>
   public static bool mouseWithinControl = false;
   public static bool locked;
   /// <summary>
   /// Both sliders range from 0 to 1. Dragging changes only these statics, and the stored values
   /// change only through the save buttons.
   /// </summary>
   public static float shiftSliderValue, rotateSliderValue;
   public static bool invertRotation;
   private bool controlsHidden;
   public static int actualFramerate;
   /// <summary>
   /// The array index is the quality choice: 0, 1 and 2 map to the cases in setAppropriateQuality.
   /// </summary>
   private readonly string[] QUALITY_SELECTION_GRID_STRINGS = new string[] {"low", " medium", " high"};
   public static int qualitySelectionGrid;
   private readonly Rect rectShowControl = new Rect(88, 470, 50, 14);
   private readonly Rect rectRotateControl = new Rect(328, 471, 100, 12);
   private readonly Rect rectShiftControl = new Rect(181, 471, 100, 12);
   private readonly Rect rectQualitySelection = new Rect(700, 20, 50, 60);
   private readonly Rect rectBackToMenu = new Rect(5, 5, 60, 40);
   private readonly Rect rectPlayerInfo = new Rect(200, 30, 100, 60);
   private readonly Rect rectComputerInfo = new Rect(450, 30, 100, 60);

   private GuiScript()
   {
   }

   private void Awake()
   {
   }

   private void Start()
   {
      shiftSliderValue = PlayerPrefs.GetFloat("shiftValue", 0.5f);
      rotateSliderValue = PlayerPrefs.GetFloat("rotateValue", 0.5f);
      int storedInvertRotation = PlayerPrefs.GetInt("invertRotation", 0);
      // Any stored non-zero value counts as true.
      invertRotation = (storedInvertRotation == 0) ? false : true;
      int storedControlsHidden = PlayerPrefs.GetInt("controlsHidden", 0);
      controlsHidden = (storedControlsHidden == 0) ? false : true;
	   // The default of 1 selects the medium row, which is Good quality at 40 fps.
	   qualitySelectionGrid = PlayerPrefs.GetInt("quality", 1);
	   // Applies the stored choice at once, so the frame rate and quality level match it before
	   // the first GUI pass.
	   setAppropriateQuality();
   }

   private void Update()
   {
   }

	private void OnGUI()
   {
      GUI.skin = guiSkin;
      // Snapshot taken so that a change made by the selection grid further down can be detected
      // after drawing.
      int previousSelectionGrid = qualitySelectionGrid;

      // Runs before any control is drawn, so the flag reflects the current event's pointer
      // position.
      isMouseWithin(Event.current.mousePosition);
      
      GUI.Label(new Rect(rectPlayerInfo.x, rectPlayerInfo.y, rectPlayerInfo.width, 20), "time: " + timeText);
      GUI.Label(new Rect(rectPlayerInfo.x, rectPlayerInfo.y + 20, rectPlayerInfo.width, 20), "PLAYER");
      GUI.Label(new Rect(rectPlayerInfo.x, rectPlayerInfo.y + 40, rectPlayerInfo.width, 80), playerScoreText, secondaryGuiSkin.GetStyle("Label"));
      GUI.Label(new Rect(rectComputerInfo.x, rectComputerInfo.y, rectComputerInfo.width, 20), "level: " + levelText);
      GUI.Label(new Rect(rectComputerInfo.x, rectComputerInfo.y + 20, rectComputerInfo.width, 20), "COMPUTER");
      GUI.Label(new Rect(rectComputerInfo.x, rectComputerInfo.y + 40, rectComputerInfo.width, 80), computerScoreText, secondaryGuiSkin.GetStyle("Label"));

      // Only an empty string hides the board. A null infoBoardText is not equal to string.Empty,
      // so the box is still drawn.
      if (infoBoardText != string.Empty)
      {
	     GUI.Box(new Rect(230, 202, 300, 90), string.Empty);
	     GUI.Label(new Rect(240, 210, 250, 40), eventText, ternaryGuiSkin.GetStyle("Label"));
	     GUI.Label(new Rect(240, 250, 250, 40), infoBoardText);
      }

      if (!controlsHidden)
      {
	     rotateSliderValue = GUI.HorizontalSlider(rectRotateControl, rotateSliderValue, 0.0f, 1.0f);
	     shiftSliderValue = GUI.HorizontalSlider(rectShiftControl, shiftSliderValue, 0.0f, 1.0f);

	     GUI.Label(new Rect(rectRotateControl.x - 2, rectRotateControl.y + 24, rectRotateControl.width, rectRotateControl.height + 8), "rotate speed");
	     GUI.Label(new Rect(rectShiftControl.x - 1, rectShiftControl.y + 24, rectShiftControl.width, rectShiftControl.height + 8), "shift speed");
	     invertRotation = GUI.Toggle(new Rect(rectRotateControl.x, rectRotateControl.y + 36, rectRotateControl.width, 14), invertRotation, "Invert rotation");
	     // Load restores the saved value, or 0.5 if nothing was saved.
	     if (GUI.Button(new Rect(rectShiftControl.x + 13, rectShiftControl.y + 13, 35, 14), " load"))
	     {
		    shiftSliderValue = PlayerPrefs.GetFloat("shiftValue", 0.5f);
	     }
	     if (GUI.Button(new Rect(rectShiftControl.x + 52, rectShiftControl.y + 13, 35, 14), " save"))
	     {
		    PlayerPrefs.SetFloat("shiftValue", shiftSliderValue);
	     }
	     if (GUI.Button(new Rect(rectRotateControl.x + 13, rectRotateControl.y + 13, 35, 14), " load"))
	     {
		    rotateSliderValue = PlayerPrefs.GetFloat("rotateValue", 0.5f);
	     }
	     if (GUI.Button(new Rect(rectRotateControl.x + 52, rectRotateControl.y + 13, 35, 14), " save"))
	     {
		    PlayerPrefs.SetFloat("rotateValue", rotateSliderValue);
	     }
	     // Hiding persists at once, unlike the slider values.
	     if (GUI.Button(rectShowControl, "Hide"))
	     {
		    controlsHidden = true;
		    PlayerPrefs.SetInt("controlsHidden", 1);
	     }
      }
      else if (GUI.Button(rectShowControl, "Show"))
      {
	     controlsHidden = false;
	     PlayerPrefs.SetInt("controlsHidden", 0);
      }
	  
	  GUI.Label(new Rect(rectQualitySelection.x, rectQualitySelection.y - 20, rectQualitySelection.width, 20), "Graphics");
	  qualitySelectionGrid = GUI.SelectionGrid(rectQualitySelection, qualitySelectionGrid, QUALITY_SELECTION_GRID_STRINGS, 1);
	  
	  // GUI.changed is set by any control changed in this pass. invertRotation is written on every
	  // such change, but quality is reapplied and stored only when the grid selection itself
	  // moved.
	  if (GUI.changed) {
	  	PlayerPrefs.SetInt("invertRotation", (invertRotation) ? 1 : 0);
		if (qualitySelectionGrid != previousSelectionGrid) {
		    setAppropriateQuality();
	        PlayerPrefs.SetInt("quality", qualitySelectionGrid);
		}
	  }

	  // Scene index 0 is the first scene in the build list.
	  if (GUI.Button(rectBackToMenu, "back to\nMENU", ternaryGuiSkin.GetStyle("Button")))
      {
	     // back to main menu
	     Application.LoadLevel(0);
      }
   }

   private void isMouseWithin(Vector2 point)
   {
      // The zones extend below the sliders to cover their labels and buttons. The rotate zone is 2
      // × (12 + 8) + 12 = 52 px tall, spanning y 471 to 523, which includes the invert toggle at y
      // + 36. The shift zone is 40 px tall.
      Rect rectRotateControlZone = new Rect(rectRotateControl.x, rectRotateControl.y, rectRotateControl.width, 2 * (rectRotateControl.height + 8) + 12);
      Rect rectShiftControlZone = new Rect(rectShiftControl.x, rectShiftControl.y, rectShiftControl.width, 2 * (rectShiftControl.height + 8));

      if (rectRotateControlZone.Contains(point) || rectShiftControlZone.Contains(point) || rectQualitySelection.Contains(point) || rectShowControl.Contains(point) || rectBackToMenu.Contains(point))
      {
	     mouseWithinControl = true;
      }
      else
      {
	     mouseWithinControl = false;
      }
   }

   /// <summary>
   /// Maps the quality index to a target frame rate and a Unity quality level. Any stored value
   /// outside 0 to 2 falls back to the medium setting.
   /// </summary>
   private void setAppropriateQuality() {
	   switch (qualitySelectionGrid) {
	   	case 0:
	   		actualFramerate = 20;
	   		QualitySettings.currentLevel = QualityLevel.Fastest;
	   		break;
	   	case 1:
	   	    actualFramerate = 40;
	   		QualitySettings.currentLevel = QualityLevel.Good;
	   		break;
	   	case 2:
    		actualFramerate = 60;
	   		QualitySettings.currentLevel = QualityLevel.Fantastic;
	   		break;
	   	default:
	   	    actualFramerate = 40;
	   		QualitySettings.currentLevel = QualityLevel.Good;
	   		break;
	   }

	   // Applies the chosen rate as Unity's frame-rate target. actualFramerate keeps the same
	   // number for other scripts.
	   Application.targetFrameRate = actualFramerate;
	   // ensure the pitch receives the new framerate
	   if (GameScript.pitch != null) {
	   	GameScript.pitch.resetRegulator();
	   }
   }
}
