/*
 * Plays whole jobs through the host. Each test resets the stored settings with Play.Store, then
 * hands Play.Run typed lines, step lists such as MATCH and KICK_OFF, and checks that run between
 * the lines. The checks read the texts drawn in the last GUI pass by their spot, the bodies found
 * by name, the stored settings and the static state of the scripts, such as the pitch and the
 * overlay. Play.At throws when nothing was drawn at the spot. Because Play.Run returns all console
 * output, tests can also look for sound lines, submitted points or exception text.
 */
using System;
using System.Linq;
using System.Threading;
using Assets.Scripts.AI.FSM.PlayerComputer;
using Assets.Scripts.AI.FSM.PlayerComputer.DefendStates;
using Assets.Scripts.AI.FSM.TeamComputer;
using Assets.Scripts.Game;
using Assets.Scripts.Model;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played through the host.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Static, so it holds the pitch of whatever match the current run started; read it only inside
    /// checks that run after MATCH.
    /// </summary>
    private static Pitch pitch
    {
        get { return GameScript.pitch; }
    }

    [Fact]
    public void MenuShowsTheStoredValuesExplainsItsButtonsAndDowngrades()
    {
        // The menu shows these stored values: level 1, a best of 3 with its time, and 25969
        // points, read back at fixed spots after one frame.
        Play.Store(1, "3", "2000", 25969);
        Play.Run("frames 1", () =>
            {
                Assert.Equal("1", Play.At(400, 384));
                Assert.Equal("3 for 10s", Play.At(400, 450));
                Assert.Equal("25969", Play.At(400, 517));
            },
            "mouse 50 280", "frames 1",
            () => Assert.StartsWith("GET ON THE NEXT LEVEL BY BEATING COMPUTER", Play.At(20, 359)),
            "mouse 200 380", "frames 1",
            () => Assert.StartsWith("IF IT'S TOO DIFFICULT FOR YOU", Play.At(20, 359)),
            "click 200 380", "frames 1", () =>
            {
                // The first click on the downgrade button drops the level to 0 and clears the best
                // score and its time, both on screen and in the stored settings.
                Assert.Equal("0", Play.At(400, 384));
                Assert.Equal("0 for 0s", Play.At(400, 450));
                Assert.Equal(0, PlayerPrefs.GetInt("level", -1));
                Assert.Equal("0", PlayerPrefs.GetString("highScore", null));
            },
            "click 200 380", "frames 1", () =>
            {
                // At level 0 a second click only shows the refusal and leaves the stored level at
                // 0.
                Assert.Contains("IT IS NOT POSSIBLE TO DOWNGRADE FROM THIS LEVEL!", Play.Screen());
                Assert.Equal(0, PlayerPrefs.GetInt("level", -1));
            },
            Play.MATCH,
            () => Assert.NotNull(GameObject.Find("table")));
    }

    [Fact]
    public void MatchStartsWithTheComputerGettingReadyThenSpacePutsTheBallInFrontOfThePlayersGoalkeeper()
    {
        Play.Store();
        // The output is kept so that the last assertion can fail the test on any exception text
        // written during the run.
        string output = Play.Run(Play.MATCH, () =>
            {
                // One frame after MATCH the board shows the start text. After 150 more frames it
                // asks to continue, and space then places the ball at x 25, z -15.
                Assert.Equal("START GAME", Play.At(240, 210));
                Assert.Equal("setting kickers to basic position...", Play.At(240, 250));
            },
            "frames 150",
            () => Assert.Equal("press 'left' and 'right' mouse button together or 'space' to continue", Play.At(240, 250)),
            "key space", "frames 1",
            () => Assert.Equal("(25.00, 1.50, -15.00)", Play.Body("ball").position.ToString()));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ComputerRodsMoveTowardTheBallOnItsHalf()
    {
        Play.Store();
        // KICK_OFF waits out the start pause, presses space and runs two frames. Twenty frames
        // later the computer's goalkeeper is supporting the defence.
        string output = Play.Run(Play.MATCH, Play.KICK_OFF, "frames 20",
            () => { Assert.IsType<SupportDefendState>(pitch.getTeamRed().getPGoalKeeper().getFSM().getPCurrentState()); },
            "ball -20 1.5 5 -30 3", "frames 20", () =>
            {
                // With the ball put at x -20 and moving, the computer's team defends, and its left
                // rod slides toward positive z while it turns.
                Assert.IsType<DefendTeamState>(pitch.getTeamRed().getFSM().getPCurrentState());
                Assert.True(Play.Body("computerStickLeft").velocity.z > 0);
                Assert.NotEqual(0, Play.Body("computerStickLeft").angularVelocity.z);
            },
            "ball -20 1.5 10 0 0", "frames 100", () =>
            {
                // A ball lying at x -20, z 10 moves the team to preparing an attack within 100
                // frames, and its right rod has left z 0.
                Assert.IsType<PrepareForAttackTeamState>(pitch.getTeamRed().getFSM().getPCurrentState());
                Assert.NotEqual(0, Play.Body("computerStickRight").transform.position.z);
            },
            "ball -4 1.5 10 -15 0", "frames 3000");
        // The last 3000 frames of open play only have to pass without exception text in the
        // output.
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void PlayersRodsFollowTheMouseTurnHarderWithBothControlsAndLockOverTheOverlay()
    {
        Play.Store();
        // Set by the check where w is held alone, so that the next check can compare against it.
        float angular = 0;
        Play.Run(Play.MATCH,
            "hold q", "move 0.5 1", "frames 1", () =>
            {
                // Holding q lets the mouse axis move only the left rod.
                Assert.NotEqual(0, Play.Body("playerStickLeft").velocity.z);
                Assert.Equal(0, Play.Body("playerStickRight").velocity.z);
            },
            "release q", "hold w", "frames 1", () =>
            {
                // Holding w instead moves only the right rod, here at a z speed of 70.
                Assert.Equal(70, Play.Body("playerStickRight").velocity.z, 3);
                Assert.Equal(0, Play.Body("playerStickLeft").velocity.z);
                angular = Play.Body("playerStickRight").angularVelocity.z;
                Assert.NotEqual(0, angular);
            },
            "hold q", "frames 1", () =>
            {
                // With q added to w, the right rod turns 2.5 times as fast as with w alone, and
                // the left rod does not turn.
                Assert.Equal(2.5 * angular, Play.Body("playerStickRight").angularVelocity.z, 3);
                Assert.Equal(0, Play.Body("playerStickLeft").angularVelocity.z);
            },
            "release q", "release w", "hold q", "frames 2", "hold w", "frames 1", () =>
            {
                // When q is held two frames before w, the pair turns the left rod instead, so
                // whichever key went down first picks the rod.
                Assert.NotEqual(0, Play.Body("playerStickLeft").angularVelocity.z);
                Assert.Equal(0, Play.Body("playerStickRight").angularVelocity.z);
            },
            "release q", "release w", "move 0 0", "mouse 330 480", "frames 1",
            "hold Fire1", "move 0 1", "frames 2", () =>
            {
                // With the cursor at 330, 480 over the overlay, holding Fire1 locks the rods, and
                // the mouse axis no longer moves the left rod.
                Assert.True(GuiScript.locked);
                Assert.Equal(0, Play.Body("playerStickLeft").velocity.z);
                // A rendered frame with no physics step still takes the release.
                Input.held.Remove("Fire1");
                Input.up.Add("Fire1");
                // The release goes through the rod's own Update, sent by hand, without a frame of
                // the host.
                GameObject.Find("playerStickLeft").SendMessage("Update");
                Assert.False(GuiScript.locked);
            },
            "hold Fire1", "frames 1", () => Assert.True(GuiScript.locked),
            "release Fire1", "frames 1",
            () => Assert.False(GuiScript.locked));
    }

    [Fact]
    public void GoalsCountForTheScorerAndTheSideThatConcededKicksOff()
    {
        Play.Store();
        // GoalLeft counts at 200, 70, and holding both buttons after the pause puts the ball at x
        // -25. GoalRight counts at 450, 70, and its kick-off puts the ball at x 25.
        Play.Run(Play.MATCH, Play.KICK_OFF,
            "trigger GoalLeft", "frames 1", () =>
            {
                Assert.Equal("1", Play.At(200, 70));
                Assert.Equal("0", Play.At(450, 70));
                Assert.Equal("GOAL", Play.At(240, 210));
            },
            "frames 150", "hold Fire1", "hold Fire2", "frames 1",
            () => Assert.Equal("(-25.00, 1.50, -15.00)", Play.Body("ball").position.ToString()),
            "release Fire1", "release Fire2", "trigger GoalRight", "frames 1",
            () => Assert.Equal("1", Play.At(450, 70)),
            Play.KICK_OFF,
            () => Assert.Equal(25, Play.Body("ball").position.x));
    }

    [Fact]
    public void BallOutGoesToTheOpponentOfTheLastTouchAndAStuckBallFreesItself()
    {
        // The ball goes to the opponent of the last rod to touch it. In the last part, an upward
        // hit under the computer's goalkeeper at x -25 has not stuck it 198 frames later, but it
        // is stuck 10 frames after that.
        Play.Store();
        Play.Run(Play.MATCH, Play.KICK_OFF,
            "hit computerStickRight 1 0 0 5", "ball 20 -1 0 0 0", "frames 10", () =>
            {
                Assert.Equal("OUT\nball is outside the table", Play.At(240, 210));
                Assert.Same(pitch.getTeamBlue(), pitch.getTeamOnTurn());
            },
            Play.KICK_OFF, "hit playerStickRight 1 0 0 5", "ball -20 -1 0 0 0", "frames 10",
            () => Assert.Same(pitch.getTeamRed(), pitch.getTeamOnTurn()),
            Play.KICK_OFF, "ball 2 1.5 0 0 0", "frames 10", () =>
            {
                // A ball left lying at x 2 is out of reach, and blue is on turn.
                Assert.Equal("UNREACHABLE\nball is out of reach", Play.At(240, 210));
                Assert.Same(pitch.getTeamBlue(), pitch.getTeamOnTurn());
            },
            Play.KICK_OFF, "ball -25 1.5 0 0 0", "frames 5", "hit computerStickLeft 0 1 0 0.5", "frames 198",
            () => { Assert.IsNotType<StuckedUnderState>(pitch.getTeamRed().getPGoalKeeper().getFSM().getPCurrentState()); },
            "frames 10",
            () => { Assert.IsType<StuckedUnderState>(pitch.getTeamRed().getPGoalKeeper().getFSM().getPCurrentState()); });
    }

    [Fact]
    public void FiveGoalsWinTheMatchRaiseTheLevelSubmitThePointsAndGoBackToTheMenu()
    {
        Play.Store();
        // Steps flattens one level, so each copy spreads into these lines: wait out the pause,
        // kick off, shoot toward the left goal and trigger it. Five goals win the match.
        object[] goal = { "frames 150", "key space", "frames 5", "ball -40 1.5 0 -60 0", "frames 1", "trigger GoalLeft", "frames 1" };
        string output = Play.Run(Play.MATCH, goal, goal, goal, goal, goal, "frames 1", () =>
            {
                // The win raises the stored level from 0 to 1, keeps the best at 0 and stores
                // 10999. That reads as level 1, score 0 and 999 from the time, in the pattern
                // RuleTests pins.
                Assert.Equal("player wins", GuiScript.infoBoardText);
                Assert.Equal(1, PlayerPrefs.GetInt("level", -1));
                Assert.Equal("0", PlayerPrefs.GetString("highScore", null));
                Assert.Equal(10999, PlayerPrefs.GetInt("points", -1));
            },
            "frames 590",
            () => Assert.NotNull(GameObject.Find("table")),
            "frames 20", () =>
            {
                // The table is still there 590 frames after the win, and the menu is back within
                // 20 more, showing the new level and points.
                Assert.Equal("1", Play.At(400, 384));
                Assert.Equal("10999", Play.At(400, 517));
            });
        // The points are submitted as one stat line in the output.
        Assert.Contains("stat points 10999", output);
    }

    [Fact]
    public void OverlayShowsTheMatchAndKeepsItsSettings()
    {
        Play.Store();
        Play.Run(Play.MATCH, Play.KICK_OFF, "frames 400", () =>
            {
                // With level 0 stored, the overlay shows level 1.
                Assert.Equal("time: 2s", Play.At(200, 30));
                Assert.Equal("level: 1", Play.At(450, 30));
                Assert.Equal("0", Play.At(200, 70));
            },
            "click 353 475", "frames 1", "click 390 490", "frames 1", "click 403 475", "frames 1",
            () => Assert.Equal(0.75f, GuiScript.rotateSliderValue),
            "click 350 490", "frames 1", () =>
            {
                // The last slider click gives 0.25, and it is stored under rotateValue at once.
                Assert.Equal(0.25f, GuiScript.rotateSliderValue);
                Assert.Equal(0.25f, PlayerPrefs.GetFloat("rotateValue", 0));
            },
            "click 206 475", "frames 1", "click 240 490", "frames 1", "click 256 475", "frames 1", "click 200 490", "frames 1",
            () => Assert.Equal(0.25f, GuiScript.shiftSliderValue),
            "click 340 510", "frames 1", () =>
            {
                // Clicking the invert box marks it and stores 1 under invertRotation.
                Assert.Equal("[x] Invert rotation", Play.At(328, 507));
                Assert.Equal(1, PlayerPrefs.GetInt("invertRotation", 0));
            },
            "click 100 475", "frames 2", () =>
            {
                // The button at 100, 475 hides the controls, leaving a Show button, and a second
                // click brings the rotate speed label back.
                Assert.Contains("Show", Play.Screen());
                Assert.DoesNotContain("rotate speed", Play.Screen());
            },
            "click 100 475", "frames 2",
            () => Assert.Contains("rotate speed", Play.Screen()),
            "click 710 25", "frames 1", () =>
            {
                // The button at 710, 25 picks the fastest quality: 20 frames a second, with 0
                // stored under quality. The one at 710, 65 sets actualFramerate to 60, and 10, 10
                // returns to the menu.
                Assert.Equal(20, Application.targetFrameRate);
                Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
                Assert.Equal(0, PlayerPrefs.GetInt("quality", -1));
            },
            "click 710 65", "frames 1",
            () => Assert.Equal(60, GuiScript.actualFramerate),
            "click 10 10", "frames 2",
            () => Assert.Contains("PLAY", Play.Screen()));
    }

    [Fact]
    public void BallIsHeldDownOnTheTableAndADownwardHitOnAFigureStopsItsBounce()
    {
        Play.Store();
        // One frame leaves the ball falling at 25 from a height of 5, but only at 2.5 from a
        // height of 2.
        Play.Run(Play.MATCH, Play.KICK_OFF,
            "ball 0 5 0 10 0", "frames 1",
            () => Assert.Equal(-25, Play.Body("ball").velocity.y, 3),
            "ball 0 2 0 0 0", "frames 1",
            () => Assert.Equal(-2.5, Play.Body("ball").velocity.y, 3),
            "ball -8 5 15 0 0", "frames 5", "hit computerStickRight 0 -1 0 5",
            () => Assert.Equal(-1000, pitch.BallUnderPosition.getX()),
            "hit computerStickRight 0 -1 0 -2", () =>
            {
                // A downward hit whose last number is 5 leaves BallUnderPosition at -1000. One
                // whose last number is -2 stops the vertical speed and records the ball's x of -8.
                Assert.Equal(0, Play.Body("ball").velocity.y);
                Assert.Equal(-8, pitch.BallUnderPosition.getX());
            });
    }

    [Fact]
    public void SoundsFollowTheBallsHits()
    {
        Play.Store();
        // Lets real time pass between hits. The second side-wall hit and the last floor hit come
        // with no pause before them and add no sound line.
        Action pause = () => Thread.Sleep(150);
        string output = Play.Run(Play.MATCH, Play.KICK_OFF,
            "ball 40 1.5 0 150 0", "frames 1", pause, "trigger GoalRight",
            "ball 8 1.5 0 0 50", "frames 1", pause, "hit playerStickRight 0 0 1 0",
            "ball 8 1.5 0 -30 0", "frames 1", pause, "hit playerStickRight 1 0 0 0",
            "hold Fire1", "hold Fire2", "move 2 0", "frames 1", pause, "hit playerStickRight 1 0 0 0",
            "release Fire1", "release Fire2", "move 0 0",
            "ball 0 1.5 30 0 50", "frames 1", pause, "hit mantinelL 0 0 -1 0", "hit mantinelL 0 0 -1 0",
            "ball 40 1.5 0 150 0", "frames 1", pause, "hit mantinelBranaPredni -1 0 0 0",
            "ball 0 1.5 0 0 10", "frames 1", pause, "hit floor 0 1 0 0",
            "ball 0 1.5 0 0 30", "frames 1", "hit floor 0 1 0 0");
        // Seven sound lines in hit order, each with its volume. The hard shot, made with both
        // buttons held while the mouse moves, is the loudest.
        Assert.Equal(new[]
            {
                "sound goal volume 1.5", "sound pass volume 0.3", "sound passShootStop volume 0.3",
                "sound hardShot volume 1.81", "sound ballToSideTable volume 0.5", "sound ballToBack volume 1.5",
                "sound ballToFloor volume 0.3"
            },
            output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Where(line => line.StartsWith("sound")));
    }

    [Fact]
    public void PortalIsConnectedOnTheMenusStart()
    {
        Play.Store();
        // One menu frame is enough for the portal's connection message to appear in the output.
        string output = Play.Run("frames 1");
        Assert.Contains("Connected to Kongregate API", output);
    }
}
