/*
 * Holds one side's kickers, its two rods and the role pointers (controlling, supporting, blocking,
 * receiving and others) that the state machine and kickers read and set. createPlayers must run
 * before most queries. It creates both rods, one goalkeeper on the left rod and two field kickers
 * on the right rod, and picks the first controller. Each tick, update runs the team state machine
 * first and then every kicker, so kicker logic sees roles set in that tick. Ball queries combine
 * the pitch's ball with rod positions and use the sign of the left rod's x as the side of this
 * team's goal.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.AI.FSM;
using Assets.Scripts.AI.FSM.PlayerComputer;
using Assets.Scripts.AI.FSM.PlayerComputer.AttackStates;
using Assets.Scripts.AI.FSM.PlayerComputer.DefendStates;
using Assets.Scripts.Global;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.Model
{
    public class Team
    {
        private readonly StateMachine<Team> pStateMachine;

        private readonly IList<Kicker> listKickers;

        private readonly Pitch pitch;
        private readonly Goal goalHome;
        private readonly Goal goalOpponent;

        private Stick stickLeft;
        private Stick stickRight;
        private Team teamOpponent;

        private Kicker pControllingKicker;
        private Kicker pPreviousControllingKicker;
        private Kicker pSupportingKicker;
        private Kicker pBlockingKicker;
        private Kicker pReceivingKicker;
        private Kicker pClosestToBallKicker;
        private Kicker pCollisionCallbackReceiver;
        private Kicker pGoalKeeper;

        /// <summary>
        /// Static, so the numbers keep counting across every Team instance and the two teams never
        /// produce the same rod or kicker id within one run.
        /// </summary>
        private static int kickerId = 0;
        private static int stickId = 0;

        private readonly TeamColor teamColor;

        private readonly SupportSpotCalculator pSupportSpotCalc;
        private readonly Skill skill;
        private readonly int modelType;

        public enum TeamColor { teamred, teamblue };

        public Team(TeamColor teamColor, Goal goalHome, Goal goalOpponent, Pitch pitch, int level, int modelType)
        {
            this.goalHome = goalHome;
            this.goalOpponent = goalOpponent;
            this.pitch = pitch;

            this.listKickers = new List<Kicker>();

            this.teamColor = teamColor;

            this.pSupportSpotCalc = new SupportSpotCalculator(this, Params.SUPPORT_SPOT_CHANGE_Z_RANGE);
            this.modelType = modelType;
            this.skill = SkillFactory.getSkill(level);

            pStateMachine = new StateMachine<Team>(this);
        }

        public void update()
        {
            pStateMachine.update();

            // Update all kickers
            foreach (Kicker kicker in listKickers)
            {
                kicker.update();
            }
        }

        /// <summary>
        /// Gives every kicker the same state instance, while the two methods below create a new
        /// state object for each kicker.
        /// </summary>
        public void changeAllKickersState(IState<Kicker> state)
        {
            foreach (Kicker kicker in listKickers)
            {
                kicker.getFSM().changeState(state);
            }
        }

        public void changeAllKickersForWaitDefense()
        {
            foreach (Kicker kicker in listKickers)
            {
                kicker.getFSM().changeState(new WaitDefendState());
            }
        }

        public void setAllKickersPreparedForKickOff()
        {
            foreach (Kicker kicker in listKickers)
            {
                kicker.getFSM().changeState(new StillState());
            }
        }

        public void returnAllFieldKickersToHome()
        {
        }

        public bool canShoot()
        {
            return false;
        }

        public bool findPass()
        {
            return false;
        }

        public bool passToReceiver()
        {
            return false;
        }

        public bool isOpponentBlockingShot()
        {
            return false;
        }

        /// <summary>
        /// Looks up the kicker whose zone covers the best support spot; with no spot, it falls back
        /// to the left rod's x at z 0. It can return null when getKickerAtZonePos finds no zone.
        /// </summary>
        public Kicker determineBestSupportingDefender()
        {
            Vector3D bestSupportingSpot = this.pSupportSpotCalc.getBestSupportingSpot();
            if (bestSupportingSpot == null)
            {
                return this.getKickerAtZonePos(this.getStickLeft().getPosX(), 0);
            }
            return this.getKickerAtZonePos(bestSupportingSpot.getX(), bestSupportingSpot.getZ());
        }

        public void determineBestSupportingPosition()
        {
            this.pSupportSpotCalc.determineBestSupportingPosition();
        }

        public Vector3D getSupportSpot()
        {
            return this.pSupportSpotCalc.getBestSupportingSpot();
        }

        public StateMachine<Team> getFSM()
        {
            return pStateMachine;
        }

        public IList<Kicker> getListKickers()
        {
            return listKickers;
        }

        public Pitch getPitch()
        {
            return pitch;
        }

        public Goal getGoalHome()
        {
            return goalHome;
        }

        public Goal getGoalOpponent()
        {
            return goalOpponent;
        }

        public Team getTeamOpponent()
        {
            return teamOpponent;
        }

        public void setTeamOpponent(Team team)
        {
            teamOpponent = team;
        }

        public Kicker getPControllingKicker()
        {
            return pControllingKicker;
        }

        public Kicker getPPreviousControllingKicker()
        {
            return pPreviousControllingKicker;
        }

        public Kicker getPSupportingKicker()
        {
            return pSupportingKicker;
        }

        public Kicker getPBlockingKicker()
        {
            return pBlockingKicker;
        }

        public Kicker getPReceivingKicker()
        {
            return pReceivingKicker;
        }

        public Kicker getPClosestToBallKicker()
        {
            return pClosestToBallKicker;
        }

        public Kicker getPCollisionCallbackReceiver()
        {
            return pCollisionCallbackReceiver;
        }

        public Kicker getPGoalKeeper()
        {
            return pGoalKeeper;
        }

        /// <summary>
        /// Saves the old controller before replacing it. lostControl clears the controller without
        /// doing so, so the previous pointer keeps the last value set here.
        /// </summary>
        public void setPControllingKicker(Kicker controllingKicker)
        {
            pPreviousControllingKicker = pControllingKicker;
            pControllingKicker = controllingKicker;
        }

        /// <summary>
        /// Keeps the supporting and blocking roles on different kickers: taking one role clears the
        /// other if the same kicker held it, and setPBlockingKicker mirrors this. The argument must
        /// not be null, since Equals is called on it.
        /// </summary>
        public void setPSupportingKicker(Kicker supportingKicker)
        {
            if (supportingKicker.Equals(pBlockingKicker))
            {
                pBlockingKicker = null;
            }
            pSupportingKicker = supportingKicker;
        }

        public void setPBlockingKicker(Kicker blockingKicker)
        {
            if (blockingKicker.Equals(pSupportingKicker))
            {
                pSupportingKicker = null;
            }
            pBlockingKicker = blockingKicker;
        }

        public void setPReceivingKicker(Kicker receivingKicker)
        {
            pReceivingKicker = receivingKicker;
        }

        public void setPClosestToBallKicker(Kicker closestToBallKicker)
        {
            pClosestToBallKicker = closestToBallKicker;
        }

        public void setPCollisionCallbackReceiver(Kicker kicker)
        {
            pCollisionCallbackReceiver = kicker;
        }

        public void lostControl()
        {
            pControllingKicker = null;
        }

        /// <summary>
        /// id is a list position, not the number inside a kicker's id string, which keeps rising
        /// across teams. After createPlayers, 0 is the goalkeeper and 1 and 2 are the field
        /// kickers.
        /// </summary>
        public Kicker getKickerFromId(int id)
        {
            return listKickers[id];
        }

        public bool isKickerInTeam(string strName)
        {
            foreach (Kicker kicker in listKickers)
            {
                if (kicker.getStrId().Equals(strName))
                {
                    return true;
                }
            }
            return false;
        }

        public void setKickerHomeRegion(int kicker, int region)
        {
        }

        public void updateTargetsOfWaitingKickers()
        {
        }

        public Stick getStickLeft()
        {
            return stickLeft;
        }

        public Stick getStickRight()
        {
            return stickRight;
        }

        public TeamColor getTeamColor()
        {
            return teamColor;
        }

        public Skill getSkill()
        {
            return skill;
        }

        /// <summary>
        /// Moves the left rod's x five units toward x = 0. Example: x = -40 gives -40 - (-1 * 5) =
        /// -35, and x = 0 gives 0.
        /// </summary>
        public double resetBallXPos()
        {
            double x = this.getStickLeft().getPosX();
            return x - (Math.Sign(x) * 5);
        }

        /// <summary>
        /// True when the ball's x lies between 0 and 3.6 on this team's side, or between 36.9 and
        /// 44.1 on this side. It is also true when x is past 36.9 on this side with z below -26 or
        /// above 30. All x bounds are scaled by the sign of the left rod's x, so the same test
        /// serves both teams.
        /// </summary>
        public bool ballAtDeadZone()
        {
            Vector3D ballPosition = getPitch().getBall().getPosition();
            double x = ballPosition.getX();
            double z = ballPosition.getZ();
            int mySign = Math.Sign(getStickLeft().getPosX());
            if (Interval.isInOpenInterval(x, 0, mySign * 3.6) ||
                Interval.isInOpenInterval(x, mySign * 36.9, mySign * 44.1) ||
                (Interval.isInOpenInterval(x, mySign * 36.9, mySign * 100000d) && z < -26) ||
                (Interval.isInOpenInterval(x, mySign * 36.9, mySign * 100000d) && z > 30))
            {
                return true;
            }
            return false;
        }

        public bool isBallOnMySide()
        {
            // A ball at exactly x = 0 has sign 0 and counts as on neither side.
            double ballX = pitch.getBall().getPosition().getX();
            double mySign = Math.Sign(stickLeft.getPosX());
            double ballSign = Math.Sign(ballX);
            return mySign == ballSign;
        }

        public bool isBallBehindFirstStick()
        {
            // Compares the ball with the first figure of the right rod; the sign of the left rod
            // gives the side of this team's goal.
            return Math.Sign(stickLeft.getPosX()) * (pitch.getBall().getPosition().getX() - stickRight.getKicker(0).getPosition().getX()) > 0;
        }

        public bool isBallReachable()
        {
            // isInsideReachable tests only each zone's z band, so the ball's x plays no part.
            Vector3D actualBallPos = pitch.getBall().getPosition();
            foreach (Kicker kicker in listKickers)
            {
                if (kicker.getZone().isInsideReachable(actualBallPos.getX(), actualBallPos.getZ()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Projects the ball's z at targetX from its current position and velocity, then passes
        /// that z and the table width to Geometry.countRebound and returns its result.
        /// </summary>
        public double ballFutureZPosition(double targetX)
        {
            Ball ball = pitch.getBall();
            double futureBallZ = Geometry.objectFutureZPosition(ball.getPosition(), ball.getVelocity(), targetX);
            double futureBallZAfterOneBounce = Geometry.countRebound(futureBallZ, pitch.TableWidth);
            return futureBallZAfterOneBounce;
        }

        public Kicker getKicker(string kickerRigidBodyName)
        {
            foreach (Kicker kicker in listKickers)
            {
                if (kicker.getStrId().Equals(kickerRigidBodyName))
                {
                    return kicker;
                }
            }
            return null;
        }

        /// <summary>
        /// Clamps z into the kicker's rod range before the zone test, so a z beyond the rod's
        /// travel is tested at the rod's limit. Example: z = 50 with zMax 20 is tested as 20.
        /// Returns the first match in list order, or logs and returns null.
        /// </summary>
        public Kicker getKickerAtZonePos(double x, double z)
        {
            foreach (Kicker kicker in listKickers)
            {
                if (kicker.getZone().isBetween(x))
                {
                    double zActCorrected = Math.Min(z, kicker.getStick().getZMax());
                    zActCorrected = Math.Max(zActCorrected, kicker.getStick().getZMin());
                    if (kicker.getZone().isInside(x, zActCorrected))
                    {
                        return kicker;
                    }
                }
            }

            MyLog.info("ERROR: getKickerAtZonePos - no such zone: x: " + x + " : z" + z);
            return null;
        }

        /// <summary>
        /// Checks only kickers on the right rod and only their z band; the first match wins,
        /// otherwise it logs and returns null.
        /// </summary>
        public Kicker getStickRightKickerAtZoneHorizont(double z)
        {
            foreach (Kicker kicker in listKickers)
            {
                if (kicker.getStick().Equals(stickRight) && kicker.getZone().isInHorizont(z))
                {
                    return kicker;
                }
            }
            MyLog.info("ERROR: no kicker's horizont for specified coordinate '" + z + "'.");
            return null;
        }

        /// <summary>
        /// The red side gets the computer rod names and any other colour gets the player names.
        /// Each rod and kicker id appends a fresh number from the static counters.
        /// </summary>
        public bool createPlayers(GlobalWrapper stickLeftGlobalWrapper, GlobalWrapper stickRightGlobalWrapper)
        {
            string stickLeftName;
            string stickRightName;

            if (this.teamColor == TeamColor.teamred)
            {
                stickLeftName = ModelNames.COMPUTER_STICK_LEFT;
                stickRightName = ModelNames.COMPUTER_STICK_RIGHT;
            }
            else
            {
                stickLeftName = ModelNames.PLAYER_STICK_LEFT;
                stickRightName = ModelNames.PLAYER_STICK_RIGHT;
            }

            int iNumKickersLeft = 1;
            this.stickLeft = new Stick(this, stickLeftName, stickLeftGlobalWrapper, skill.getMaxStickShift(), skill.getMaxStickRotate(),
                Params.ROTATE_SPEED_DIST_UNIT_LEFT_STICK, Params.REAL_SHIFT_SPEED_UNIT, Params.REAL_ROTATE_SPEED_UNIT_LEFT_STICK, stickLeftName + (++Team.stickId));

            int iNumKickersRight = 2;
            this.stickRight = new Stick(this, stickRightName, stickRightGlobalWrapper, skill.getMaxStickShift(), skill.getMaxStickRotate(),
                Params.ROTATE_SPEED_DIST_UNIT_RIGHT_STICK, Params.REAL_SHIFT_SPEED_UNIT, Params.REAL_ROTATE_SPEED_UNIT_RIGHT_STICK, stickRightName + (++Team.stickId));

            // zoneOffset grows by the z gap between the left side wall and the home goal's bottom
            // post; bonusOffset is twice the first value of the ball's properties.
            double zoneOffset = 3;
            zoneOffset += pitch.getObjectLMantinel().Position.z - goalHome.getVBottomPost().getZ();
            double bonusOffset = 2 * pitch.getBall().getProperties()[0];
            double centerOffset = 4;
            double centerZ = pitch.getObjectRMantinel().Position.z + centerOffset;
            double[] zoneRangeGK = { pitch.getObjectLMantinel().Position.z, centerZ };
            double[] goalKeeperZoneRange = { -18, 18 };
            for (int i = 0; i < iNumKickersLeft; i++)
            {
                // Zone adds its offset to bottom and subtracts it from top, so zoneOffset cancels
                // here. The full band runs from centerZ - bonusOffset to the left wall's z +
                // bonusOffset, while the easy band is narrower by zoneOffset at each end.
                Zone zone = new Zone(stickLeft.getPosX(), zoneRangeGK[2 * i] - zoneOffset, zoneRangeGK[2 * i + 1] + zoneOffset, bonusOffset + zoneOffset);
                Kicker kicker = new Kicker(this, stickLeft, stickRight, zone, Kicker.KickerRole.goalkeeper, Params.CHANGE_CONTROL_DELAY,
                    goalKeeperZoneRange[2 * i], goalKeeperZoneRange[2 * i + 1], ModelNames.KICKER + (i + 1), ModelNames.KICKER + (++Team.kickerId));
                listKickers.Add(kicker);
                stickLeft.registerKicker(kicker);
            }

            centerOffset = 2;
            // Values are read in pairs, one pair for each kicker. With offset bonusOffset, Zone
            // turns kicker 0's band into 0 to the left wall's z and kicker 1's band into the right
            // wall's z - 2 to 0, so the two field zones meet at z = 0. Their easy bands stop
            // bonusOffset short of that line.
            double[] zoneRangeKicker = { pitch.getObjectLMantinel().Position.z - bonusOffset, 0 + bonusOffset, 0 - bonusOffset, pitch.getObjectRMantinel().Position.z - centerOffset + bonusOffset };
            double[] fieldKickerConstraints = { 0.5, Params.MAX_STICK_Z_RANGE, -Params.MAX_STICK_Z_RANGE, -0.5 };
            for (int i = 0; i < iNumKickersRight; i++)
            {
                Zone zone = new Zone(stickRight.getPosX(), zoneRangeKicker[2 * i], zoneRangeKicker[2 * i + 1], bonusOffset);
                Kicker kicker = new Kicker(this, stickRight, stickLeft, zone, Kicker.KickerRole.fieldkicker, Params.CHANGE_CONTROL_DELAY, 
                    fieldKickerConstraints[2 * i], fieldKickerConstraints[2 * i + 1], ModelNames.KICKER + (i + 1), ModelNames.KICKER + (++Team.kickerId));
                listKickers.Add(kicker);
                stickRight.registerKicker(kicker);
            }

            // The goalkeeper starts as both controller and keeper; the previous-controller pointer
            // is left unset.
            pControllingKicker = listKickers[0];
            pGoalKeeper = listKickers[0];

            return true;
        }
    }
}
