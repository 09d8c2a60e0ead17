/*
 * Models one kicker figure on a rod and answers geometric and tactical questions for the AI about
 * it. The constructor binds it to its team's pitch ball through a steering object, a state machine
 * and a shoot calculator. UpdateWrapper must run before any position or angle query, because those
 * read the steer points it caches from the wrapper. Ball queries pass the ball's X and Z to the
 * kicker's Zone. The at* checks combine the planned rod shift and rotation with the steering
 * target. Control and support are handed over through the team's controlling and supporting kicker
 * slots.
 */
using Assets.Scripts.AI.FSM;
using Assets.Scripts.AI.FSM.PlayerComputer;
using Assets.Scripts.AI.FSM.PlayerComputer.DefendStates;
using Assets.Scripts.Global;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using Math = System.Math;

namespace Assets.Scripts.Model
{

    /// <summary>
    /// One figure on a stick. Equality and hashing use only the id string, so lists, equality
    /// checks and control comparisons treat kickers with equal ids as the same kicker.
    /// </summary>
    public class Kicker
    {
        /// <summary>
        /// Fixed at construction and only read back through getKickerRole.
        /// </summary>
        public enum KickerRole
        {
            goalkeeper,
            fieldkicker
        }

        private readonly Team team;
        private readonly Stick stick;
        private readonly Stick otherStick;
        private readonly Zone zone;
        private readonly int changeControlDelay;
        private readonly string strName;
        private readonly string id;
        private readonly KickerRole kickerRole;

        /// <summary>
        /// Advanced only by update(); the constructor installs GlobalKickerState as its global
        /// state.
        /// </summary>
        private StateMachine<Kicker> stateMachine;
        private readonly SteeringBehaviors pSteeringBehaviors;

        // aiming bounds
        private readonly double upperConstraint;
        private readonly double bottomConstraint;

        private GlobalWrapper globalWrapper;

        /// <summary>
        /// Positions cached by UpdateWrapper; they stay zero vectors until the first call, so
        /// position and angle queries before then use the origin.
        /// </summary>
        private Vector3 steerBottom;
        private Vector3 steerMiddle;
        private Vector3 steerLeft;
        private Vector3 steerRight;
        private Vector3 steerFront;
        private Vector3 steerBack;
        private double steerBottomYVertical;

        private readonly ShootCalculator shootCalculator;

        /// <summary>
        /// Reads team.getPitch().getBall() three times, so the team must already be attached to a
        /// pitch with a ball. Steering, FSM and shoot calculator are all created for this instance
        /// here.
        /// </summary>
        public Kicker(Team team, Stick stick, Stick otherStick, Zone zone, KickerRole kickerRole,
                      int changeControlDelay, double upperConstraint, double bottomConstraint,
                      string strName, string id)
        {

            this.team = team;
            this.stick = stick;
            this.otherStick = otherStick;
            this.zone = zone;

            this.strName = strName;
            this.id = id;

            this.kickerRole = kickerRole;
            this.changeControlDelay = changeControlDelay;
            this.upperConstraint = upperConstraint;
            this.bottomConstraint = bottomConstraint;

            pSteeringBehaviors = new SteeringBehaviors(this, team.getPitch(), team.getPitch().getBall());
            stateMachine = new StateMachine<Kicker>(this);
            stateMachine.setPGlobalState(new GlobalKickerState());

            shootCalculator = new ShootCalculator(team.getPitch().getBall(), this, Params.SHOOT_SCORE_LIMIT);
        }

        /// <summary>
        /// Copies six named points from the wrapper's coordinate map into the cached fields. The
        /// map must hold every ModelNames steer key.
        /// </summary>
        public void UpdateWrapper(GlobalWrapper globalWrapper)
        {
            this.globalWrapper = globalWrapper;

            steerBottom = globalWrapper.MapCoordinates[ModelNames.STEER_BOTTOM].Position;
            steerMiddle = globalWrapper.MapCoordinates[ModelNames.STEER_MIDDLE].Position;
            steerLeft = globalWrapper.MapCoordinates[ModelNames.STEER_LEFT].Position;
            steerRight = globalWrapper.MapCoordinates[ModelNames.STEER_RIGHT].Position;
            steerFront = globalWrapper.MapCoordinates[ModelNames.STEER_FRONT].Position;
            steerBack = globalWrapper.MapCoordinates[ModelNames.STEER_BACK].Position;
        }

        /// <summary>
        /// Null or non-Kicker objects are unequal; otherwise only the ids are compared. GetHashCode
        /// below hashes the same id, so the two stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            var kicker = obj as Kicker;
            if (kicker == null)
            {
                return false;
            }
            return id.Equals(kicker.id);
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        /// <summary>
        /// True when the zone sees the ball at its X/Z, or when isBallRevertedHeading reports a
        /// ball behind the zone that is coming back.
        /// </summary>
        public bool isBallInSight()
        {
            var ball = getBallPosition();
            return zone.isInSight(ball.getX(), ball.getZ()) || isBallRevertedHeading();
        }

        /// <summary>
        /// A ball behind this zone, on this team's side and moving toward positive X. For example,
        /// velocity X of 3 passes, while 0 or -3 fails.
        /// </summary>
        public bool isBallRevertedHeading()
        {
            var velocityX = getBall().getVelocity().getX();
            return isBallBehind() && team.isBallOnMySide() && velocityX > 0;
        }

        public bool isBallBehind()
        {
            var ball = getBallPosition();
            return zone.isBehind(ball.getX(), ball.getZ());
        }

        public bool isBallInside()
        {
            var ball = getBallPosition();
            return zone.isInside(ball.getX(), ball.getZ());
        }

        public StateMachine<Kicker> getFSM()
        {
            return stateMachine;
        }

        public void update()
        {
            stateMachine.update();
        }

        public bool isBallEasilyReachable()
        {
            var ballPosition = team.getPitch().getBall().getPosition();
            return zone.isVerticallyEasilyReachable(ballPosition.getX(), ballPosition.getZ());
        }

        public bool isBallHardlyReachable()
        {
            var ballPosition = team.getPitch().getBall().getPosition();
            return zone.isHardlyReachable(ballPosition.getX(), ballPosition.getZ());
        }

        /// <summary>
        /// Signed perpendicular distance in the XY plane from the point to the line through the
        /// pivot (steerMiddle) and the rotated tip (steerBottom). The sign tells which side of the
        /// kicker the point lies on, and getAngleToVector relies on it.
        /// </summary>
        public double distanceToVector(Vector2D vector)
        {
            var vMiddle = new Vector3D(getSteerMiddle()); // rotation middle
            var vMiddle2D = vMiddle.getXYVector();
            var vBottom = new Vector3D(getSteerBottom()); // rotation end (bottom)
            var vBottom2D = vBottom.getXYVector();

            return Geometry.signedDistanceToLine(vector, vMiddle2D, vBottom2D);
        }

        /// <summary>
        /// Predicts this kicker's Z one AI interval ahead: shift command times real shift speed,
        /// times AI_UPDATE_INTERVAL / FIXED_FRAMERATE. The kicker counts as level with the ball
        /// when that predicted Z is within SUPPORT_SPOT_TARGET_TOLERANCE of the ball's Z.
        /// </summary>
        public bool atZBall()
        {
            var ball = team.getPitch().getBall().getPosition();

            var tolerance = Params.SUPPORT_SPOT_TARGET_TOLERANCE;

            var frameUnit = Params.AI_UPDATE_INTERVAL * (getStick().SvResult.getStickShift() * getStick().getRealShiftSpeedUnit()) / Params.FIXED_FRAMERATE;
            return ((getPosition().getZ() + frameUnit)
                .isInOpenRange(ball.getZ(), tolerance));
        }

        /// <summary>
        /// Feeds the planned rotation into getAngleToVector as a correction, so the remaining angle
        /// is measured from where the rod will be. The result is true when that corrected angle has
        /// been snapped to zero.
        /// </summary>
        public bool atTargetLevel()
        {
            bool atGoalInPadding = false;
            bool atOppositeCorner = false;

            // actual aggregation of preparing angle to real
            var futureRotate = getStick().SvResult.getStickRotate() * getStick().getRotateSpeedDistUnit();
            var angle = getAngleToVector(getSteering().getTarget().getXYVector(), futureRotate);

            if (angle == 0)
            { // the target is in this level
                atGoalInPadding = true;

                atOppositeCorner = ((getPosition().getX() < -Params.MAX_STICK_X_RANGE) &&
                                    (getSteering().getTarget().getX() < -Params.MAX_STICK_X_RANGE));
            }

            return atOppositeCorner || atGoalInPadding;
        }

        /// <summary>
        /// False when steering has no target. Otherwise adds one step of planned shift (shift
        /// command times real shift speed, not scaled by the update interval) to the current Z and
        /// checks it against the target Z with tolerance 0.1.
        /// </summary>
        public bool atZTarget()
        {
            bool atTargetZ = false;

            var frameUnit = getStick().SvResult.getStickShift() * getStick().getRealShiftSpeedUnit();
            if (getSteering().getTarget() != null)
            {
                atTargetZ = (getSteering().getTarget().getZ())
                                 .isInOpenRange((getPosition().getZ() + frameUnit), 0.1);
            }

            return atTargetZ;
        }

        public bool atTarget()
        {
            return atZTarget() && atTargetLevel();
        }

        /// <summary>
        /// Mixes the tip's X/Y, which change with rotation, with the pivot's Z, which is the rod
        /// shift.
        /// </summary>
        public Vector3D getPosition()
        {
            return new Vector3D(steerBottom.x, steerBottom.y, steerMiddle.z);
        }

        public Vector3D getPivotPosition()
        {
            return new Vector3D(getSteerMiddle());
        }

        /// <summary>
        /// Rotates the current tip about the current pivot by the given angle.
        /// </summary>
        public Vector3D getFuturePositionAfterRotation(double angle)
        {
            return Geometry.getFuturePositionAfterRotation(
                new Vector3D(getSteerMiddle()), new Vector3D(getSteerBottom()), angle);
        }

        /// <summary>
        /// Uses the pivot's X/Y at the supplied point's Z, so the rotation happens at that shift
        /// rather than the rod's current one.
        /// </summary>
        public Vector3D getFuturePositionAfterRotation(Vector3D bottom, double angle)
        {
            var middle = getSteerMiddle();
            return Geometry.getFuturePositionAfterRotation(
                new Vector3D(middle.x, middle.y, bottom.getZ()), bottom, angle);
        }

        public int getSpaceQuarter()
        {
            return getSpaceQuarter(steerBottom.x, steerBottom.y);
        }

        /// <summary>
        /// Quadrant code of (x, y) relative to the pivot: 2 or -2 when the point has a larger X, 1
        /// or -1 otherwise; positive when it has a larger Y. Ties fall into the else branches.
        /// Example: pivot (0, 0) and point (1, -1) give -2.
        /// </summary>
        public int getSpaceQuarter(double x, double y)
        {
            double myX = steerMiddle.x;
            double myY = steerMiddle.y;

            if (myX < x)
            { // L
                if (myY < y)
                { // UP
                    return 2; // LU
                }
                else
                { // DOWN
                    return -2; // LD
                }
            }
            else
            { // P
                if (myY < y)
                { // UP
                    return 1; // PU
                }
                else
                { // DOWN
                    return -1; // PD
                }
            }
        }

        public Vector3D getAvoidanceVector(Vector3D target, double basicDirection)
        {
            return getStick().getAvoidanceVector(target, basicDirection);
        }

        public double getAngleToVector(Vector2D target2D)
        {
            return getAngleToVector(target2D, 0);
        }

        /// <summary>
        /// Solves the right triangle between pivot, target and rod line: asin(|d| / r), where d is
        /// the signed line distance and r the pivot-to-target distance. r never falls below |d|
        /// because the pivot lies on that line. The angle is converted to degrees and mirrored to
        /// 180 minus itself when the target lies outside the tip's normal half-plane. It is then
        /// signed opposite to d, reduced by the correction, and snapped to 0 inside (-0.15, 0.15).
        /// Example: d = 5, r = 10 gives 30, then -30.
        /// </summary>
        public double getAngleToVector(Vector2D target2D, double aiCorrection)
        {
            double angle;

            var position = getPosition();

            var vCenter = getPivotPosition().getXYVector();
            var vEnd = position.getXYVector();

            var distance = distanceToVector(target2D);

            // just solving triangle
            angle = Math.Asin(Math.Abs(distance) / target2D.distanceTo(vCenter));
            angle = angle * (180 / System.Math.PI);

            if (!Geometry.isAtNormalsHalfPlane(target2D, vCenter, vEnd))
                angle = 180 - angle;

            angle *= -Math.Sign(distance);

            double angleCor = angle - aiCorrection;
            if (angleCor.isInOpenInterval(-0.15, 0.15))
            {
                angleCor = 0;
            }
            return angleCor;
        }

        /// <summary>
        /// Asks the shoot calculator for a position from the ball's current Z, scored against the
        /// opposing team.
        /// </summary>
        public double getShootPosition()
        {
            return shootCalculator.getShootPosition(getBallPosition().getZ(), getTeam().getTeamOpponent());
        }

        /// <summary>
        /// Acts on the given entity, not on this kicker. Kickers on the team's right stick are
        /// refused with false. A kicker already in SupportDefendState returns true with its target
        /// untouched. Otherwise the support spot becomes its target, unless this is the first
        /// initialization, and the state switches.
        /// </summary>
        public bool supportDefense(Kicker entity, bool firstInicialization)
        {
            if (entity.getStick().Equals(entity.getTeam().getStickRight()))
            {
                return false;
            }

            // dont change state which is already switched
            if (entity.getFSM().getPCurrentState() is SupportDefendState)
            {
                return true;
            }

            if (!firstInicialization)
            {
                // no abrupt change of set responsibility
                entity.getSteering().setTarget(entity.getTeam().getSupportSpot());
            }

            entity.getFSM().changeState(new SupportDefendState());

            return true;
        }

        /// <summary>
        /// Assigns a supporter when the team has none, with first-initialization semantics. Then it
        /// recomputes and switches only when a different best defender appears. The != compares
        /// references, because Kicker shows no operator overload.
        /// </summary>
        public void findSupport()
        {
            Kicker bestSupportPlayer;

            if (team.getPSupportingKicker() == null)
            {
                bestSupportPlayer = team.determineBestSupportingDefender();
                if (bestSupportPlayer == null)
                {
                    return;
                }
                team.setPSupportingKicker(bestSupportPlayer);
                supportDefense(team.getPSupportingKicker(), true);
            }


            bestSupportPlayer = team.determineBestSupportingDefender();

            if (bestSupportPlayer != null
                && bestSupportPlayer != team.getPSupportingKicker())
            {
                team.setPSupportingKicker(bestSupportPlayer);
                supportDefense(team.getPSupportingKicker(), false);
            }
        }

        /// <summary>
        /// Makes this kicker the team's controlling kicker only if it is not one already.
        /// </summary>
        public void requestControll()
        {
            if (!isControllingPlayer())
            {
                MyLog.debug("Controlling kicker: " + getStrId());

                getTeam().setPControllingKicker(this);
            }
        }

        /// <summary>
        /// Gives control back to the team's previously controlling kicker. If there is none, it
        /// only logs, and this kicker keeps control.
        /// </summary>
        public void returnControll()
        {
            if (isControllingPlayer())
            {
                var previousKicker = getTeam().getPPreviousControllingKicker();
                if (previousKicker != null)
                {
                    getTeam().setPControllingKicker(previousKicker);
                }
                else
                {
                    MyLog.info("WARNING - first controlling player, return control is not possible");
                }
            }
        }

        /// <summary>
        /// Uses the id-based Equals, so a null controlling kicker yields false.
        /// </summary>
        public bool isControllingPlayer()
        {
            return Equals(team.getPControllingKicker());
        }

        public Zone getZone()
        {
            return zone;
        }

        public Team getTeam()
        {
            return team;
        }

        public Stick getStick()
        {
            return stick;
        }

        public Stick getOtherStick()
        {
            return otherStick;
        }

        /// <summary>
        /// Returns the first other kicker in the team list whose stick equals this one's, or null
        /// when the stick carries no other figure.
        /// </summary>
        public Kicker getStickMate()
        {
            IList<Kicker> kickersList = getTeam().getListKickers();
            foreach (var kicker in kickersList)
            {
                if (!kicker.Equals(this)
                    && getStick().Equals(kicker.getStick()))
                {
                    return kicker;
                }
            }
            return null;
        }

        public KickerRole getKickerRole()
        {
            return kickerRole;
        }

        public int getChangeControlDelay()
        {
            return changeControlDelay;
        }

        public string getStrId()
        {
            return id;
        }

        public SteeringBehaviors getSteering()
        {
            return pSteeringBehaviors;
        }

        public Vector3 getSteerBottom()
        {
            return steerBottom;
        }

        public Vector3 getSteerLeft()
        {
            return steerLeft;
        }

        public Vector3 getSteerRight()
        {
            return steerRight;
        }

        public Vector3 getSteerFront()
        {
            return steerFront;
        }

        public Vector3 getSteerBack()
        {
            return steerBack;
        }

        public Vector3 getSteerMiddle()
        {
            return steerMiddle;
        }

        public double getSteerBottomYVertical()
        {
            return steerBottomYVertical;
        }

        public double getBottomConstraint()
        {
            return bottomConstraint;
        }

        public double getUpperConstraint()
        {
            return upperConstraint;
        }

        public Skill getSkill()
        {
            return getTeam().getSkill();
        }

        public Vector3D getBallPosition()
        {
            return getTeam().getPitch().getBall().getPosition();
        }

        public Vector3D getBallFuturePosition()
        {
            return getTeam().getPitch().getBall().getFuturePosition();
        }

        public Vector3D getBallRealPosition()
        {
            return getTeam().getPitch().getBall().getRealPosition();
        }

        public Ball getBall()
        {
            return getTeam().getPitch().getBall();
        }
    }
}
