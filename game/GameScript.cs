/*
 * Sets up a match each time a level loads and drives it on every physics step. OnLevelWasLoaded
 * clears WorldObjects, builds the ball, goals, text labels, boards, player data and two teams,
 * joins them into the static pitch and leaves it waiting for a kickoff. FixedUpdate advances the
 * pitch while the game is on, lets the player reset the ball, and after game over saves the result
 * once and loads the menu. Update only handles debug keys that print through MyLog.
 */
using System;
using Assets.Scripts.Global;
using Assets.Scripts.Text;
using Assets.Scripts.Model;
using UnityEngine;

using Assets.Scripts.Game;
using Assets.Scripts.Rigidbodies;
using Assets.Scripts;
using Assets.Scripts.Utils;
using Assets.Scripts.Steering;
public class GameScript : MonoBehaviour
{

    /// <summary>
    /// Start dereferences this, so it must be assigned before the scene starts.
    /// </summary>
    public Rigidbody playerStickLeft;

    /// <summary>
    /// Static, so one pitch is shared by every GameScript instance and replaced on each level load.
    /// </summary>
    public static Pitch pitch;

    /// <summary>
    /// Set only at the end of OnLevelWasLoaded, so pitch.update runs only once setup has finished.
    /// </summary>
    private bool entitiesInitialized = false;
    /// <summary>
    /// Counts fixed steps spent in game over; the value 0 marks the step that saves the result.
    /// </summary>
    private int gameCounter;

    void Start()
    {
        // Gives the player's left stick a fixed starting orientation once, when the script starts.
        playerStickLeft.transform.rotation = new Quaternion(0.7f, -0.7f, 0, 0);
    }

    /// <summary>
    /// Unity calls this after a level loads; WorldObjects is cleared before the ball radius and
    /// stick wrappers are read from it, and gameCounter restarts for the new game.
    /// </summary>
    void OnLevelWasLoaded()
    {
        WorldObjects.getInstance().nullInstance();
        gameCounter = 0;

        // output picks the label language; only the exact string CZE selects the first set.
        string output = "ENG";

        Ball ball = new Ball(Params.BALL_DIST_UNIT, WorldObjects.getInstance().BallRadius);
        Goal goalRight = new Goal(ModelNames.GOAL_RIGHT);
        Goal goalLeft = new Goal(ModelNames.GOAL_LEFT);

        TextMember textStart;
        TextMember textInfo1;
        TextMember textOut;
        TextMember textUnreachable;
        TextMember textKickoff;
        TextMember textScore;
        TextMember textWinnerPlayer;
        TextMember textWinnerComputer;
        TextMember textTestEnds;
        TextMember textResults;
        TextMember textResultsLevel;
        TextMember textResultsTime;

        bool white = true;
        double x, z;
        // white selects the label colour flag and the x, z placement shared by every TextMember
        // and the InfoBoard.
        if (white)
        {
            x = -46;
            z = 40;
        }
        else
        {
            x = -48;
            z = 31;
        }

        if (output.Equals("CZE"))
        {
            textStart = new TextMember("pro zahajeni stiskni 'mezernik' nebo 'leve+prave' tl. mysi", new Vector3D(73, z, x), white);
            textInfo1 = new TextMember("Stiskni 'mezernik' nebo 'leve+prave' tlacitko mysi", new Vector3D(65, z, x), white);
            textOut = new TextMember("out, stiskni 'mezernik' nebo 'leve+prave' tlacitko", new Vector3D(65, z, x), white);
            textUnreachable = new TextMember("mimo dosah, stiskni 'mezernik' nebo 'leve+prave' tl.", new Vector3D(70, z, x), white);
            textKickoff = new TextMember("nastavuji hrace do zakladni pozice...", new Vector3D(50, z, x), white);
            textScore = new TextMember("hrac                                  pocitac", new Vector3D(47, z, x), white);
            textWinnerPlayer = new TextMember("hrac vitezi", new Vector3D(15, z, x), white);
            textWinnerComputer = new TextMember("pocitac vitezi", new Vector3D(18, z, x), white);
            textTestEnds = new TextMember("testovaci hra konci", new Vector3D(25, z, x), white);
            textResults = new TextMember("skore         celkovy cas      zbyva pokusu", new Vector3D(49, z, x), white);
            textResultsLevel = new TextMember("skore        zbyvajici cas     zbyva pokusu", new Vector3D(49, z, x), white);
            textResultsTime = new TextMember("skore        cas skorovani     zbyva pokusu", new Vector3D(49, z, x), white);
        }
        else
        {
            textStart = new TextMember("START GAME", new Vector3D(73, z, x), white);
            textInfo1 = new TextMember("press 'left' and 'right' mouse button together or 'space' to continue", new Vector3D(70, z, x), white);
            textOut = new TextMember("OUT\nball is outside the table", new Vector3D(65, z, x), white);
            textUnreachable = new TextMember("UNREACHABLE\nball is out of reach", new Vector3D(70, z, x), white);
            textKickoff = new TextMember("setting kickers to basic position...", new Vector3D(50, z, x), white);
            textScore = new TextMember("", new Vector3D(50, z, x), white);
            textWinnerPlayer = new TextMember("player wins", new Vector3D(15, z, x), white);
            textWinnerComputer = new TextMember("computer wins", new Vector3D(20, z, x), white);
            textTestEnds = new TextMember("test game ends", new Vector3D(22, z, x), white);
            textResults = new TextMember("score           total time        tries left", new Vector3D(49, z, x), white);
            textResultsLevel = new TextMember("score           time left        tries left", new Vector3D(49, z, x), white);
            textResultsTime = new TextMember("score           score time        tries left", new Vector3D(49, z, x), white);
        }


        InfoBoard infoBoard = new InfoBoard(textStart, textInfo1, textOut, textUnreachable, textKickoff,
                                            textScore, textWinnerPlayer, textWinnerComputer, textTestEnds,
                                            textResults, textResultsLevel, textResultsTime,
                                            white, z, x);

        ScoreBoard scoreBoard = new ScoreBoard(true);

        string userId = "1";
        // Saved progress: level defaults to 0 and both high-score strings default to "0" so they
        // parse as integers in PlayerInfo.
        int level = PlayerPrefs.GetInt("level", 0);
        string highScore = PlayerPrefs.GetString("highScore", "0");
        string highScoreTime = PlayerPrefs.GetString("highScoreTime", "0");

        Assets.Scripts.Game.IGameTypeFactory playersModelTypeFactory = new ImprovementGameTypeFactory(string.Empty, userId + string.Empty, level, -1, true);
        // The string constructor parses every value, so a stored highScore or highScoreTime that
        // is not an integer throws here and setup stops.
        Assets.Scripts.Game.PlayerInfo playerInfo = new Assets.Scripts.Game.PlayerInfo(userId, "Jmeno Hrace", level + string.Empty, "true", highScore, highScoreTime, "" + 1, "" + 1);

        pitch = new Pitch(playersModelTypeFactory, ball, goalRight, goalLeft, scoreBoard, infoBoard, playerInfo);

        // Both teams get the factory's computer level; red is given the computer stick wrappers
        // and blue the player's.
        Team teamRed = new Team(Team.TeamColor.teamred, goalRight, goalLeft, pitch, playersModelTypeFactory.getComputerLevel(), 0);
        teamRed.createPlayers(WorldObjects.getInstance().ActualComputerStickLeftWrapper(), WorldObjects.getInstance().ActualComputerStickRightWrapper());

        Team teamBlue = new Team(Team.TeamColor.teamblue, goalLeft, goalRight, pitch, playersModelTypeFactory.getComputerLevel(), 1);
        teamBlue.createPlayers(WorldObjects.getInstance().ActualPlayerStickLeftWrapper(), WorldObjects.getInstance().ActualPlayerStickRightWrapper());

        // prepareForKickOff below reads pitch.getTeamBlue(), so setComponents must come first,
        // followed by initialize.
        pitch.setComponents(teamRed, teamBlue);
        pitch.initialize();

        // The ball is hidden and the game left off, with a START kickoff prepared for the blue
        // team.
        WorldObjects.getInstance().BallHide();
        pitch.setGameOn(false);
        pitch.prepareForKickOff(pitch.getTeamBlue(), Ball.Event.START);

        entitiesInitialized = true;
    }

    void FixedUpdate()
    {
        if (pitch.isGameOver())
        {
            // Saves only on the first game-over step; the post-increment below then moves
            // gameCounter off 0.
            if (gameCounter == 0)
            {
                pitch.getGameResult().SaveData();
            }

            // The check compares before incrementing, so with FIXED_FRAMERATE 200 the menu loads
            // on the 602nd game-over step.
            if (gameCounter++ > Params.FIXED_FRAMERATE * 3)
            {
                gameCounter = 0;
                Application.LoadLevel("menu");
            }
        }
        else
        {
            // Any step where the game is not over resets the counter, so the next game over saves
            // again.
            gameCounter = 0;
        }

        if (entitiesInitialized && pitch.isGameOn() && !pitch.isGameOver())
        {
            pitch.update();
        }

        // Space, or both mouse buttons with one of them pressed this frame, resets the ball, but
        // only while the game is on.
        if (Input.GetKeyDown("space")
            || (Input.GetButtonDown("Fire1") && Input.GetButton("Fire2")
                || Input.GetButton("Fire1") && Input.GetButtonDown("Fire2")))
        {
            if (pitch.isGameOn())
            {
                pitch.resetBall();
            }
        }

        if (Input.GetKeyDown("r"))
        {
        }       

    }

    /// <summary>
    /// Debug keys: e prints the ball's X and Z, and y prints the red kicker covering the ball's
    /// position with its zone area and ball-behind flag; MyLog prints nothing while
    /// Params.PUBLISHED is true.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown("e"))
        {
            MyLog.debug("X: " + pitch.getBall().getPosition().getX() + " .........");
            MyLog.debug("Z: " + pitch.getBall().getPosition().getZ() + " .........");
        
            MyLog.debug("-----------------------------------");
        }

        if (Input.GetKeyDown("y"))
        {
            Kicker kicker = pitch.getTeamRed().getKickerAtZonePos(pitch.getBall().getPosition().getX(), pitch.getBall().getPosition().getZ());

            Zone.VerticalArea v = kicker.getZone().returnVerticalArea(pitch.getBall().getPosition().getX());
            MyLog.debug("Kicker strId: " + kicker.getStrId());

            MyLog.debug("Zone: " + v);

            MyLog.debug("BallBehind: " + kicker.isBallBehind());
        }
    }
}
