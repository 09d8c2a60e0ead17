/*
 * Chooses where to aim a shot along z by scoring three zones, center, left and right, against the
 * defending team's sticks and goal. ShootCalculator builds the zones once from the shot object's
 * first property and the pitch's side mantinel positions; getShootPosition asks each ShootZone for
 * a weighted score and turns the best zone into an aim z, or 1000 when no zone is good enough.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Rigidbodies;
using Assets.Scripts.Model;
using Assets.Scripts.Utils;

namespace Assets.Scripts.Global
{
public class ShootCalculator
{
    private readonly IMovable shootObject;
    private readonly Kicker shooter;
    private readonly double range;
    private readonly double appropriateScore;

    private readonly IDictionary<string, ShootZone> mapZones;


    public ShootCalculator(IMovable shootObject, Kicker shooter, double appropriateScore)
    {
        this.shootObject = shootObject;
        this.shooter = shooter;
        this.appropriateScore = appropriateScore;
        // range is twice the shot object's first property.
        this.range = 2 * shootObject.getProperties()[0];

        ShootWeightInfo sideWeightInfo = new ShootWeightInfo(1, 0.6, 0.4, 1);
        ShootWeightInfo centerWeightInfo = new ShootWeightInfo(1, 0.5, 0.5, 1);

        this.mapZones = new Dictionary<string, ShootZone>();
        // Offsets are added to the object's z in getScore; as (top, bottom) pairs, center is
        // (-range, range), right is (right mantinel z, -range) and left is (range, left mantinel
        // z).
        mapZones.Add("center", new ShootZone(-range, range, centerWeightInfo));
        mapZones.Add("right", new ShootZone(shooter.getTeam().getPitch().getObjectRMantinel().Position.z, -range, sideWeightInfo));
        mapZones.Add("left", new ShootZone(range, shooter.getTeam().getPitch().getObjectLMantinel().Position.z, sideWeightInfo));
    }

    public double getShootPosition(double objectZ, Team defendingTeam)
    {
        string zoneName = string.Empty;
        double score = 0;
        // Strict greater-than keeps whichever zone the dictionary enumerates first on a tie, and a
        // zone must score above 0 to be chosen at all.
        foreach (KeyValuePair<string, ShootZone> entry in mapZones)
        {
            double actualScore = entry.Value.getScore(objectZ, defendingTeam);

            if (actualScore > score)
            {
                zoneName = entry.Key;
                score = actualScore;
            }
        }

        double offset = shooter.getSkill().getShootOffset();
        // 1000 is returned in place of a z when no zone was chosen or the best score falls below
        // appropriateScore.
        if (zoneName.Equals(string.Empty) || score < appropriateScore)
        {
            return 1000;
        }
        else
        {
            // Center aims straight at objectZ; left aims at objectZ minus the shooter's skill
            // offset and right at objectZ plus it.
            if (zoneName.Equals("center"))
            {
                MyLog.debug("SHOT - center");
                return objectZ;
            }
            if (zoneName.Equals("left"))
            {
                MyLog.debug("SHOT - left");
                return objectZ - offset;
            }

            MyLog.debug("SHOT - right (else)");
            return objectZ + offset;
        }
    }

}


/// <summary>
/// Four multipliers for ShootZone.getScore: global scales the whole sum, the other three weight the
/// first-row, second-row and goal terms.
/// </summary>
public class ShootWeightInfo
{

    private readonly double global;
    private readonly double firstRow;
    private readonly double secondRow;
    private readonly double goal;

    public ShootWeightInfo(double global, double firstRow, double secondRow, double goal)
    {
        this.global = global;
        this.firstRow = firstRow;
        this.secondRow = secondRow;
        this.goal = goal;
    }

    public double getGlobal()
    {
        return global;
    }

    public double getFirstRow()
    {
        return firstRow;
    }

    public double getSecondRow()
    {
        return secondRow;
    }

    public double getGoal()
    {
        return goal;
    }
}

public class ShootZone
{
    private readonly double topOffset;
    private readonly double bottomOffset;
    private readonly ShootWeightInfo weightInfo;

    public ShootZone(double topOffset, double bottomOffset, ShootWeightInfo weightInfo)
    {
        this.topOffset = topOffset;
        this.bottomOffset = bottomOffset;
        this.weightInfo = weightInfo;
    }

    public double getScore(double objectZ, Team defendingTeam)
    {
        double topPosition = objectZ + topOffset;
        double bottomPosition = objectZ + bottomOffset;
        double opponentPosition = objectZ;
        double score;

        // Row terms start at 50 and only drop to the distance of a kicker inside the zone, so
        // nearer defenders lower the score.
        double scoreFirstRow = 50;
        double scoreSecondRow = 50;
        double scoreGoal = 1000;

        Stick stickRight = defendingTeam.getStickRight();
        Stick stickLeft = defendingTeam.getStickLeft();

        for (int i = 0; i < stickRight.getNumKickers(); i++)
        {
            // Only right-stick kickers whose z falls inside the zone count, and the one nearest
            // objectZ sets the first-row term.
            double kickerZ = stickRight.getKicker(i).getPosition().getZ();
            if (Interval.isInOpenInterval(kickerZ, bottomPosition, topPosition))
            {
                double actualScore = Math.Abs(kickerZ - opponentPosition);
                if (actualScore < scoreFirstRow)
                {
                    scoreFirstRow = actualScore;
                }
            }
        }

        // The second row looks only at kicker 0 of the left stick.
        double kickerZSecond = stickLeft.getKicker(0).getPosition().getZ();
        if (Interval.isInOpenInterval(kickerZSecond, bottomPosition, topPosition))
        {
            scoreSecondRow = Math.Abs(kickerZSecond - opponentPosition);
        }

        Goal goalHome = defendingTeam.getGoalHome();
        // Overlap of the goal posts' z span with the zone, multiplied by 50.
        scoreGoal = 50 * Interval.intersectionClosed(goalHome.getVBottomPost().getZ(), goalHome.getVTopPost().getZ(), topPosition, bottomPosition);

        // Center weights with no kickers inside give 1 * (50*0.5 + 50*0.5 + goal) = 50 + goal; a
        // first-row kicker 4 from objectZ cuts that to 2 + 25 + goal.
        score = weightInfo.getGlobal() * (scoreFirstRow * weightInfo.getFirstRow() + scoreSecondRow * weightInfo.getSecondRow() + scoreGoal * weightInfo.getGoal());
        return score;
    }
}
}
