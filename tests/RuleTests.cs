/*
 * Checks the rules under the jobs: interval and geometry helpers, the challenge counter, skill
 * levels, how results are scored and stored, zones, stick vectors, the smoother and targets. Most
 * tests call the code directly. Those that need a live pitch start a match through Play.Run and
 * act inside its checks. Save captures the console, so submitted points can be compared as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates;
using Assets.Scripts.Game;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void IntervalsTakeTheirBoundsInEitherOrder()
    {
        // The bounds may come in either order. isInOpenInterval admits the bound itself (5 between
        // 5 and 1), while isInClosedInterval does not (5 between 1 and 5).
        Assert.True(Interval.isInOpenInterval(5, 5, 1));
        Assert.False(Interval.isInOpenInterval(5.1, 5, 1));
        Assert.False(Interval.isInClosedInterval(5, 1, 5));
        Assert.True(Interval.isInClosedInterval(4.9, 5, 1));
        // A range is a centre and a distance whose sign does not matter: 3 lies in 5 ± 2 for the
        // open form but not for the closed one. The extension forms behave the same.
        Assert.True(Interval.isInOpenRange(3, 5, -2));
        Assert.False(Interval.isInClosedRange(3, 5, 2));
        Assert.True(7.0.isInOpenRange(5, 2));
        Assert.False(7.5.isInOpenInterval(5, 7));
    }

    [Fact]
    public void IntersectionClosedIsTheShareOfTheSecondIntervalInsideTheFirst()
    {
        // The result is the share of the second interval that lies inside the first. For 0..10 and
        // 5..15, 5 of 10 units overlap, giving 0.5. For -15..5, 5 of 20 overlap, giving 0.25.
        Assert.Equal(0.5, Interval.intersectionClosed(10, 0, 15, 5));
        Assert.Equal(0.25, Interval.intersectionClosed(0, 10, -15, 5));
        Assert.Equal(1.0, Interval.intersectionClosed(0, 10, 2, 4));
        Assert.Equal(0.0, Interval.intersectionClosed(0, 10, 20, 30));
        Assert.Equal(0.5, Interval.intersectionClosed(0, 10, -5, 15));
        Assert.Equal(1.0, Interval.intersectionClosed(0, 10, 10, 0));
    }

    [Fact]
    public void GeometryFoldsAReboundPredictsZAndOrdersIntersectionsByX()
    {
        // Values beyond 39 fold back by their excess: 45 is 6 over and becomes 33, mirrored for
        // -45. Values under the limit, such as 10, stay as they are.
        Assert.Equal(33, Geometry.countRebound(45, 39));
        Assert.Equal(-33, Geometry.countRebound(-45, 39));
        Assert.Equal(10, Geometry.countRebound(10, 39));
        Assert.Equal(4, Geometry.objectFutureZPosition(new Vector3D(0, 0, 2), new Vector3D(2, 0, 1), 4));

        // Two circles of radius 5 with centres 6 apart meet at y 3 and x ±4, and the points come
        // back with the smaller x first.
        List<Vector2D> points = Geometry.twoCirclesIntersections(new Vector2D(0, 6), 5, new Vector2D(0, 0), 5);
        Assert.Equal(new Vector2D(-4, 3), points[0]);
        Assert.Equal(new Vector2D(4, 3), points[1]);
    }

    [Fact]
    public void ChallengeCounterCountsDownRecordsEveryTryAndStopsAtTheLast()
    {
        ChallengeCounter counter = new ChallengeCounter(1, 2);
        // The first updateTime returns true and the second false, with 2 time left. Each tryDown
        // appends one "1;2;" record, and the second call returns false.
        Assert.True(counter.updateTime());
        Assert.False(counter.updateTime());
        Assert.Equal(2, counter.getTimeLeft());
        counter.scoreUp();
        Assert.True(counter.tryDown());
        Assert.False(counter.tryDown());
        Assert.Equal("1;2;1;2;", counter.getResults());
    }

    [Fact]
    public void SkillComesFromTheTableUpToLevel15AndFromTheFormulaBeyond()
    {
        // Level 13 comes from the table and level 17 from the formula. Asking for a skill also
        // sets the level text shown by GuiScript.
        Skill skill = SkillFactory.getSkill(13);
        Assert.Equal(99, skill.getMaxStickShift());
        Assert.Equal(109 / 4.0, skill.getDefendRotate());
        Assert.Equal(3.5, skill.getShootOffset());

        skill = SkillFactory.getSkill(17);
        Assert.Equal(134, skill.getMaxStickShift());
        Assert.Equal(144, skill.getMaxStickRotate());
        Assert.Equal(50, skill.getStopBallShift());
        Assert.Equal("17", GuiScript.levelText);
    }

    /// <summary>
    /// Redirects the console so the stat line, if any, comes back as text, and calls SaveData
    /// through the IGameResult interface.
    /// </summary>
    private static string Save(Winner winner, int improvement, bool highScoreAchieved, string score, string scoreTime)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        ((IGameResult)new ImprovementGameResult("", "1", winner, improvement, highScoreAchieved, score, scoreTime, true)).SaveData();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void PointsJoinLevelScoreAndThreeDigitsOfTimeAndOnlyAHigherTotalIsSubmitted()
    {
        Play.Store();
        // 25969 reads as level 2, score 5 and 969 from the time 6000. The best score and its time
        // are stored too.
        Assert.Equal("stat points 25969\n", Save(Winner.computer, 2, true, "5", "6000"));
        Assert.Equal("5", PlayerPrefs.GetString("highScore", null));
        Assert.Equal("6000", PlayerPrefs.GetString("highScoreTime", null));

        // The lower total 1009 is not submitted, and the stored points stay at 25969.
        Assert.Equal("", Save(Winner.computer, 0, true, "1", "198000"));
        Assert.Equal(25969, PlayerPrefs.GetInt("points", 0));

        Play.Store();
        // After a fresh store, 1009 and then the higher 12000 are submitted. With
        // highScoreAchieved false, nothing is submitted and the best stays 2.
        Assert.Equal("stat points 1009\n", Save(Winner.computer, 0, true, "1", "198000"));
        Assert.Equal("stat points 12000\n", Save(Winner.computer, 1, true, "2", "400000"));
        Assert.Equal("", Save(Winner.computer, 3, false, "4", "100"));
        Assert.Equal("2", PlayerPrefs.GetString("highScore", null));
    }

    [Fact]
    public void PlayersWinRaisesTheLevelAndClearsTheBest()
    {
        Play.Store(3, "4", "900");
        // A player win at improvement 4 stores level 4, clears the best to 0, keeps the new time
        // and submits 40995.
        Assert.Equal("stat points 40995\n", Save(Winner.player, 4, true, "5", "800"));
        Assert.Equal(4, PlayerPrefs.GetInt("level", 0));
        Assert.Equal("0", PlayerPrefs.GetString("highScore", null));
        Assert.Equal("800", PlayerPrefs.GetString("highScoreTime", null));
    }

    [Fact]
    public void ALostMatchKeepsItsScoreAsTheBestOnlyWhenItBeatsTheStoredOne()
    {
        object[] goal = { "frames 150", "key space", "frames 2", "trigger GoalRight", "frames 1" };
        // The player scores first with GoalLeft, and five GoalRight goals then let the computer
        // win 5 to 1.
        object[] match = { Play.MATCH, "frames 150", "key space", "frames 2", "trigger GoalLeft", "frames 1", goal, goal, goal, goal, goal, "frames 1" };

        Play.Store(0, "1", "100000");
        Play.Run(match);
        // A score of 1 that ties the stored 1 keeps 1 as the best but replaces the stored time of
        // 100000.
        Assert.Equal("1", PlayerPrefs.GetString("highScore", null));
        Assert.NotEqual("100000", PlayerPrefs.GetString("highScoreTime", null));

        Play.Store(0, "2", "100000");
        // Against a stored best of 2, the lost match submits nothing and changes neither the best
        // nor the level.
        Assert.DoesNotContain("stat", Play.Run(match));
        Assert.Equal("2", PlayerPrefs.GetString("highScore", null));
        Assert.Equal(0, PlayerPrefs.GetInt("level", -1));
    }

    [Fact]
    public void ZoneSplitsXIntoThreeAreasAndZIntoItsHorizons()
    {
        Zone zone = new Zone(-8, 36, 3, 3);
        // Each x falls into one of three vertical areas; the test pins -1 to one, -0.5 and -23 to
        // two, and 8 to three.
        Assert.Equal(Zone.VerticalArea.one, zone.returnVerticalArea(-1));
        Assert.Equal(Zone.VerticalArea.two, zone.returnVerticalArea(-0.5));
        Assert.Equal(Zone.VerticalArea.two, zone.returnVerticalArea(-23));
        Assert.Equal(Zone.VerticalArea.three, zone.returnVerticalArea(8));

        // The horizon spans z 0 to 39, so 39.5 is outside. The easy reach starts at 3. x -11 is
        // behind the zone and -9 is not, and the upper half ends below 20.
        Assert.True(zone.isInHorizont(0));
        Assert.True(zone.isInHorizont(39));
        Assert.False(zone.isInHorizont(39.5));
        Assert.False(zone.isInEasilyReachableHorizont(2));
        Assert.True(zone.isInEasilyReachableHorizont(3));
        Assert.True(zone.isInSight(-7, 10));
        Assert.True(zone.isBehind(-11, 10));
        Assert.False(zone.isBehind(-9, 10));
        Assert.True(zone.isInUpperHalf(19));
        Assert.False(zone.isInUpperHalf(20));

        Assert.Equal(1, zone.getZoneHorizontalPosition());
        Assert.Equal(0, new Zone(0, 10, -10, 1).getZoneHorizontalPosition());
    }

    [Fact]
    public void StickVectorIsTruncatedToItsLimits()
    {
        // Each component is cut to its own limit with its sign kept: 7 becomes 5 and -7 becomes
        // -3. Values already inside are unchanged.
        Assert.Equal(new StickVector(5, -3), new StickVector(7, -7).truncate(5, 3));
        Assert.Equal(new StickVector(4, -3), new StickVector(4, -3).truncate(5, 3));
    }

    [Fact]
    public void SmootherAveragesTheWindowButGivesZeroWhenShiftsPullBothWays()
    {
        Smoother smoother = new Smoother(4, new StickVector());
        // Over a window of 4 that starts at zero, (4, 8) averages to (1, 2).
        Assert.Equal(new StickVector(1, 2), smoother.update(new StickVector(4, 8)));
        // A plain average would now give (0, 2), yet the result is zero, because the x shifts in
        // the window pull both ways.
        Assert.Equal(new StickVector(), smoother.update(new StickVector(-4, 0)));
    }

    [Fact]
    public void TargetZIsClampedIntoTheFiguresReachAlsoWhenItFollowsTheBall()
    {
        // The target z is clamped into -20..20: 50 gives 20, -30 gives -20, and 5 stays.
        Assert.Equal(20, new Target(new Vector3D(1, 2, 50), 20, -20).getVector().getZ());
        Assert.Equal(-20, new Target(new Vector3D(1, 2, -30), 20, -20).getVector().getZ());
        Assert.Equal(5, new Target(new Vector3D(1, 2, 5), 20, -20).getVector().getZ());

        Ball ball = new Ball(Params.BALL_DIST_UNIT, 1.5);
        ball.UpdateWrapper(new GlobalWrapper(null, new RigidbodyWrapper(new Vector3(), new Vector3(), new Vector3(0, 0, 0)), null));
        // In ZRELATIVE mode the z is read when getVector is called: 15 plus the ball's z of 3
        // gives 18, and 15 plus 10 would be 25, clamped to 20.
        Target target = new Target(new Vector3D(0, 0, 15), TargetMode.ZRELATIVE, ball, 20, -20);
        ball.UpdateWrapper(new GlobalWrapper(null, new RigidbodyWrapper(new Vector3(), new Vector3(), new Vector3(0, 0, 3)), null));
        Assert.Equal(18, target.getVector().getZ());
        ball.UpdateWrapper(new GlobalWrapper(null, new RigidbodyWrapper(new Vector3(), new Vector3(), new Vector3(0, 0, 10)), null));
        Assert.Equal(20, target.getVector().getZ());
    }

    [Fact]
    public void ShotAimsAtAnOpenGoalAndGivesUpWhenEveryLaneIsBlocked()
    {
        Play.Store();
        Kicker shooter = null;
        Play.Run(Play.MATCH, Play.KICK_OFF, "ball -8 1.5 0 0 0", "frames 5", () =>
            {
                // With the ball at x -8, the computer's shooter reports 0. After the player's rods
                // are moved to 12 and 3 and the ball goes to z 15, it reports 1000.
                shooter = GameScript.pitch.getTeamRed().getStickRight().getKicker(0);
                Assert.Equal(0, shooter.getShootPosition());
                GameObject.Find("playerStickLeft").transform.position = new Vector3(30, 7, 12);
                GameObject.Find("playerStickRight").transform.position = new Vector3(8, 7, 3);
            },
            "ball -8 1.5 15 0 0", "frames 5",
            () => Assert.Equal(1000, shooter.getShootPosition()));
    }

    [Fact]
    public void PassForwardStepsClearOfAnOverlappingBallOnEitherSide()
    {
        Play.Store();
        Team team = null;
        Play.Run(Play.MATCH, Play.KICK_OFF, "ball 4 1.5 14 0 0", "frames 5", () =>
            {
                team = GameScript.pitch.getTeamBlue();
                new PassForwardState().enter(team.getStickRight().getKicker(0));
                // Entering PassForwardState puts the target 3 inside the ball's z on either side:
                // 11 for a ball at 14, and -11 for a ball at -14.
                Assert.Equal(11, team.getStickRight().getKicker(0).getSteering().getTarget().getZ(), 3);
            },
            "ball 4 1.5 -14 0 0", "frames 5", () =>
            {
                new PassForwardState().enter(team.getStickRight().getKicker(1));
                Assert.Equal(-11, team.getStickRight().getKicker(1).getSteering().getTarget().getZ(), 3);
            });
    }

    [Fact]
    public void BallIsBehindTheFirstRodOnTheSideOfEachTeamsGoal()
    {
        Play.Store();
        Play.Run(Play.MATCH, Play.KICK_OFF, "ball 20 1.5 0 0 0", "frames 5", () =>
            {
                // At x 20 only blue counts the ball as behind its first rod, and at x -20 only
                // red.
                Assert.True(GameScript.pitch.getTeamBlue().isBallBehindFirstStick());
                Assert.False(GameScript.pitch.getTeamRed().isBallBehindFirstStick());
            },
            "ball -20 1.5 0 0 0", "frames 5", () =>
            {
                Assert.False(GameScript.pitch.getTeamBlue().isBallBehindFirstStick());
                Assert.True(GameScript.pitch.getTeamRed().isBallBehindFirstStick());
            });
    }

    [Fact]
    public void ScoreBoardShowsTimeAndChallengeFromItsFirstUpdate()
    {
        // No assertion: the test passes when a new board takes updateTime and updateChallenge,
        // even with a negative first argument, without throwing.
        ScoreBoard board = new ScoreBoard(true);
        board.updateTime(4000);
        board.updateChallenge(-3, 2);
    }
}
