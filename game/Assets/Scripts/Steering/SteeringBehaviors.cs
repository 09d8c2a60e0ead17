/*
 * Computes per-tick stick commands for one kicker: a shift along the stick (z) and a rotation,
 * summed from whichever behaviors are switched on in a bit-flag set. A queue of targets is
 * consumed by calculate, which moves on to the next target once the kicker reports it has arrived,
 * then sums the enabled behaviors against the current target. StickVector is the immutable pair of
 * shift and rotate values the behaviors produce and add together. SupportSpotCalculator picks and
 * caches a z position for a supporting kicker, refreshing it only when its regulator allows.
 * Target stores a z-clamped point that can follow a ball's movement since the target was created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Utils;

namespace Assets.Scripts.Steering
{
    public class SteeringBehaviors
    {
        private readonly Kicker pKicker;
        private readonly Ball pBall;
        /// <summary>
        /// Holds the result of the last calculate call; getForce returns it without recomputing.
        /// </summary>
        private StickVector svSteeringForce;
        /// <summary>
        /// Default speeds: the shift part is used by seek and seekOnBall, the rotate part by the
        /// three level behaviors; catchBall ignores it and uses the kicker's defend skill instead.
        /// </summary>
        private StickVector svSpeed = new StickVector(10, 10);
        /// <summary>
        /// Set in the constructor, so it is non-null unless SetTarget is given null; getTarget and
        /// getFutureTarget read it without a null check.
        /// </summary>
        private Target m_target;

        /// <summary>
        /// Head of this queue mirrors m_target while the queue is non-empty; reaching the last
        /// entry empties the queue but leaves m_target in place, so seek keeps holding that final
        /// point.
        /// </summary>
        private readonly LinkedList<Target> listTargets = new LinkedList<Target>();

        /// <summary>
        /// Each member is a separate bit so any mix of behaviors can be on at once in iFlags.
        /// </summary>
        [Flags]
        private enum BehaviorType
        {
            none = 0,
            seek = (1 << 0),
            arrive = (1 << 1),
            separation = (1 << 2),
            pursuit = (1 << 3),
            interpose = (1 << 4),
            hold = (1 << 5),
            seekOnBall = (1 << 6),
            catchBall = (1 << 7),
            ballLevel = (1 << 8),
            targetLevel = (1 << 9),
            shootLevel = (1 << 10)
        }

        public enum Deceleration
        {
            none,
            normal,
            fast
        }

        private BehaviorType iFlags;

        public SteeringBehaviors(Kicker kicker, Pitch pitch, Ball ball)
        {
            pKicker = kicker;
            pBall = ball;
            svSteeringForce = new StickVector();
            // The origin target is clamped to the kicker's z limits like every other Target.
            m_target = new Target(new Vector3D(0, 0, 0), pKicker.getBottomConstraint(), pKicker.getUpperConstraint());
        }

        /// <summary>
        /// Advances the target queue and recomputes the force; call once per tick before reading
        /// getForce.
        /// </summary>
        public StickVector calculate()
        {
            // If the queue is empty, arrival changes nothing and the current target stays.
            if (listTargets.Any() && pKicker.atTarget())
            {
                // We are at target and another targets are to follow

                // remove the first one (we are there) 
                listTargets.RemoveFirst();
                if (listTargets.Any())
                {
                    // get the head and set it as the target                    
                    Target first = listTargets.First();
                    SetTarget(first);
                }
            }
            // Overwrites the stored force with a fresh sum; nothing from the previous tick carries
            // over.
            svSteeringForce = sumForces();
            return svSteeringForce;
        }

        /// <summary>
        /// Adds the output of each enabled behavior in a fixed order; shift behaviors contribute
        /// only the shift part and level behaviors only the rotate part, so with seek and catchBall
        /// both on, their shift moves add up. A behavior that needs a target but finds m_target
        /// null logs a warning and adds nothing.
        /// </summary>
        public StickVector sumForces()
        {

            StickVector force = new StickVector();

            if (on(BehaviorType.seek))
            {
                if (m_target != null)
                {
                    // Aims at the future vector, so a target tied to the ball follows where the
                    // ball is predicted to be.
                    force = force.add(seek(m_target.getFutureVector(), svSpeed.getStickShift(), Deceleration.none));
                }
                else
                {
                    MyLog.info("WARNING - target for seek is null");
                }
            }

            if (on(BehaviorType.seekOnBall))
            {
                if (m_target != null)
                {
                    force = force.add(seekOnBall(m_target.getFutureVector(), svSpeed.getStickShift()));
                }
                else
                {
                    MyLog.info("WARNING - target for seekOnBall is null");
                }
            }

            if (on(BehaviorType.catchBall))
            {
                if (m_target != null)
                {
                    force = force.add(catchBall(m_target.getFutureVector()));
                }
                else
                {
                    MyLog.info("WARNING - target for catchBall is null");
                }
            }

            if (on(BehaviorType.ballLevel))
            {
                // Needs no target: ballLevel aims at the ball's own predicted position.
                force = force.add(ballLevel(svSpeed.getStickRotate()));
            }

            if (on(BehaviorType.targetLevel))
            {
                if (m_target != null)
                {
                    force = force.add(targetLevel(m_target.getFutureVector().getXYVector(), svSpeed.getStickRotate(), Deceleration.normal));
                }
                else
                {
                    MyLog.info("WARNING - target for targetLevel is null");
                }
            }

            if (on(BehaviorType.shootLevel))
            {
                if (m_target != null)
                {
                    // Deceleration.none, like normal, leaves the speed untouched in targetLevel;
                    // only fast limits it.
                    force = force.add(shootLevel(m_target.getFutureVector().getXYVector(), svSpeed.getStickRotate(), Deceleration.none));
                }
                else
                {
                    MyLog.info("WARNING - target for shootLevel is null");
                }
            }
            return force;
        }

        public StickVector getForce()
        {
            return svSteeringForce;
        }

        /// <summary>
        /// Returns a shift-only command that moves the kicker toward the target's z. The z gap is
        /// measured from where the kicker will be once the shift already commanded on the stick is
        /// applied, so a move in progress is not requested twice.
        /// </summary>
        public StickVector seek(Vector3D target, double speed, Deceleration deceleration)
        {
            speed = Math.Abs(speed);
            // Converts the stick's current commanded shift into a distance using the stick's real
            // speed unit.
            double currentStickShift = pKicker.getStick().SvResult.getStickShift() * pKicker.getStick().getRealShiftSpeedUnit();

            // compute the distance to the target
            double vzDelta = Geometry.roundVectorPos(pKicker.getPosition().getZ() + currentStickShift - target.getZ(), 10);

            // A large gap forces the stick's maximum shift regardless of the speed passed in.
            if (Math.Abs(vzDelta) > Params.CHANGE_KICKER_ON_STICK_RATIO)
            {
                speed = pKicker.getStick().getMaxStickShift();
            }

            double stickSpeedUnit = Math.Abs(pKicker.getStick().getRealShiftSpeedUnit());

            // Prevents overshoot: if one tick at this speed would travel past the target, the
            // speed is cut so the step lands exactly on it, e.g. unit 2, speed 10, gap 6: 6 < 20,
            // so speed becomes 3 and the move covers 3 × 2 = 6.
            if (vzDelta != 0 && Math.Abs(vzDelta) < (stickSpeedUnit * speed))
            {
                speed = Math.Abs(vzDelta) / stickSpeedUnit;
            }

            // A zero gap gives sign 0, so the kicker at the target gets a zero shift.
            double direction = Math.Sign(vzDelta);

            double stickMove = direction * speed; // shifting sign, moves the kicker in the right direction            

            return new StickVector(stickMove, 0);
        }

        public StickVector seekOnBall(Vector3D target, double speed)
        {
            return seek(target, speed, Deceleration.none);
        }

        /// <summary>
        /// Uses the kicker's defensive shift skill as the speed instead of the configured shift
        /// speed.
        /// </summary>
        public StickVector catchBall(Vector3D target)
        {
            return seek(target, pKicker.getSkill().getDefendShift(), Deceleration.normal);
        }


        /// <summary>
        /// Rotates the kicker toward the ball's predicted position in the XY plane.
        /// </summary>
        public StickVector ballLevel(double speed)
        {
            Vector3D target = pBall.getFuturePosition();
            return targetLevel(target.getXYVector(), speed, Deceleration.normal);
        }

        /// <summary>
        /// Returns a rotate-only command that turns the kicker toward a point in the XY plane,
        /// working from the angle the stick will reach after its already commanded rotation.
        /// </summary>
        public StickVector targetLevel(Vector2D target, double speed, Deceleration deceleration)
        {
            // Converts the current commanded rotation into an angle using the stick's rotate unit.
            double y_angle = pKicker.getStick().SvResult.getStickRotate() * pKicker.getStick().getRotateSpeedDistUnit();

            double angleDelta = pKicker.getAngleToVector(target, y_angle);

            if (deceleration == Deceleration.normal)
            {
                // does not change anything
            }
            else if (deceleration == Deceleration.fast)
            {
                // Fast mode caps the speed at twice the remaining angle, e.g. speed 10 and delta 3
                // give 6.
                speed = Math.Min(speed, Math.Abs(angleDelta) * 2);
            }

            double stickSpeedUnit = pKicker.getStick().getRotateSpeedDistUnit();

            // prevents oscillations
            if (angleDelta != 0 && (Math.Abs(angleDelta) < (speed * stickSpeedUnit)))
            {
                // Same landing rule as seek, e.g. unit 0.5, speed 10, delta 3: 3 < 5, so speed
                // becomes 6 and the turn is 6 × 0.5 = 3.
                speed = Math.Abs(angleDelta) / stickSpeedUnit;
            }

            double direction = Math.Sign(angleDelta);

            double stickRotate = direction * speed;

            return new StickVector(0, stickRotate);
        }

        /// <summary>
        /// Behaves the same as targetLevel; it is kept as its own behavior so it can be switched on
        /// and off separately.
        /// </summary>
        public StickVector shootLevel(Vector2D target, double speed, Deceleration deceleration)
        {
            return targetLevel(target, speed, deceleration);
        }

        public void setSeekOn()
        {
            iFlags |= BehaviorType.seek;
        }

        public void setSeekOnBallOn()
        {
            iFlags |= BehaviorType.seekOnBall;
        }

        public void setCatchBallOn()
        {
            iFlags |= BehaviorType.catchBall;
        }
        public void setHoldOn()
        {
            iFlags |= BehaviorType.hold;
        }
        public void setBallLevelOn()
        {
            iFlags |= BehaviorType.ballLevel;
        }
        public void setTargetLevelOn()
        {
            iFlags |= BehaviorType.targetLevel;
        }
        public void setShootLevelOn()
        {
            iFlags |= BehaviorType.shootLevel;
        }

        /// <summary>
        /// Each off method checks the bit first because XOR toggles: applied to a clear bit it
        /// would switch the behavior on.
        /// </summary>
        public void setSeekOff()
        {
            if (on(BehaviorType.seek))
            {
                iFlags ^= BehaviorType.seek;
            }
        }

        public void setSeekOnBallOff()
        {
            if (on(BehaviorType.seekOnBall))
            {
                iFlags ^= BehaviorType.seekOnBall;
            }
        }
        public void setCatchBallOff()
        {
            if (on(BehaviorType.catchBall))
            {
                iFlags ^= BehaviorType.catchBall;
            }
        }
        public void setHoldOff()
        {
            if (on(BehaviorType.hold))
            {
                iFlags ^= BehaviorType.hold;
            }
        }

        public void setBallLevelOff()
        {
            if (on(BehaviorType.ballLevel))
            {
                iFlags ^= BehaviorType.ballLevel;
            }
        }
        public void setTargetLevelOff()
        {
            if (on(BehaviorType.targetLevel))
            {
                iFlags ^= BehaviorType.targetLevel;
            }
        }

        public void setShootLevelOff()
        {
            if (on(BehaviorType.shootLevel))
            {
                iFlags ^= BehaviorType.shootLevel;
            }
        }

        public bool isSeekOn()
        {
            return on(BehaviorType.seek);
        }

        public bool isSeekBallOn()
        {
            return on(BehaviorType.seekOnBall);
        }
        public bool isCatchBallOn()
        {
            return on(BehaviorType.catchBall);
        }
        public bool isHoldOn()
        {
            return on(BehaviorType.hold);
        }
        public bool isBallLevelOn()
        {
            return on(BehaviorType.ballLevel);
        }
        public bool isTargetLevelOn()
        {
            return on(BehaviorType.targetLevel);
        }
        public bool isShootLevelOn()
        {
            return on(BehaviorType.shootLevel);
        }

        /// <summary>
        /// True only when every bit of bt is set in iFlags.
        /// </summary>
        private bool on(BehaviorType bt)
        {
            return ((iFlags & bt) == bt);
        }

        /// <summary>
        /// Appends to the queue; when the queue was empty the new entry becomes the current target
        /// at once, since calculate only advances targets after an arrival.
        /// </summary>
        public void addTarget(Target target)
        {
            listTargets.AddLast(target);
            if (listTargets.Count == 1)
            {
                // we need to immediatelly assign the head target otherwise the first target is ignored                
                SetTarget(target);
            }
        }

        public void addTarget(Vector3D vector)
        {
            addTarget(new Target(vector, pKicker.getBottomConstraint(), pKicker.getUpperConstraint()));
        }

        public void addTarget(Vector3D vector, TargetMode mode, Ball relObject)
        {
            addTarget(new Target(vector, mode, relObject, pKicker.getBottomConstraint(), pKicker.getUpperConstraint()));
        }

        /// <summary>
        /// Empties the queue but keeps the current target, so seek still steers toward it.
        /// </summary>
        public void clearTargets()
        {
            listTargets.Clear();
        }

        /// <summary>
        /// True once the queue is empty, which includes the moment calculate removes the last
        /// reached target.
        /// </summary>
        public bool isMovementCompleted()
        {
            return !listTargets.Any();
        }

        public Target GetTarget()
        {
            return m_target;
        }

        /// <summary>
        /// Replaces the current target directly without touching the queue; the next arrival still
        /// removes the queue's head.
        /// </summary>
        public void SetTarget(Target target)
        {
            m_target = target;
        }
        public void setTarget(Vector3D vector)
        {
            m_target = new Target(vector, pKicker.getBottomConstraint(), pKicker.getUpperConstraint());
        }

        public void setTarget(Vector3D vector, TargetMode mode, Ball relObject)
        {
            m_target = new Target(vector, mode, relObject, pKicker.getBottomConstraint(), pKicker.getUpperConstraint());
        }

        /// <summary>
        /// Returns the target's present position, which for a ball-relative target follows the
        /// ball's current position.
        /// </summary>
        public Vector3D getTarget()
        {
            return m_target.getVector();
        }

        public Vector3D getFutureTarget()
        {
            return m_target.getFutureVector();
        }



        public void setSpeed(StickVector speed)
        {
            svSpeed = speed;
        }

        /// <summary>
        /// Keeps the rotate speed and replaces only the shift speed; changeRotateSpeed does the
        /// reverse.
        /// </summary>
        public void changeStickSpeed(double stickShift)
        {
            setSpeed(new StickVector(stickShift, svSpeed.getStickRotate()));
        }

        public void changeRotateSpeed(double stickRotate)
        {
            setSpeed(new StickVector(svSpeed.getStickShift(), stickRotate));
        }

        public StickVector getSpeed()
        {
            return svSpeed;
        }

        public override string ToString()
        {
            return iFlags + string.Empty;
        }

        private double getResultSpeed(double accelerator, double oldSpeed, double newSpeed)
        {
            double resultSpeed = newSpeed;
            if (!Geometry.isAlmostTheSame(resultSpeed, oldSpeed, 10))
            {
                // "soft" acceleration
                resultSpeed = newSpeed + accelerator * (resultSpeed - oldSpeed);
            }
            return resultSpeed;
        }
    }

    /// <summary>
    /// Immutable pair of shift and rotate values; add, divide and truncate return new instances.
    /// </summary>
    public class StickVector
    {
        private readonly double stickShift;
        private readonly double stickRotate;

        public StickVector() : this(0.0, 0.0) { }

        public StickVector(double stickShift, double stickRotate)
        {
            this.stickShift = stickShift;
            this.stickRotate = stickRotate;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            StickVector sv = obj as StickVector;
            if (sv == null)
            {
                return false;
            }
            return (stickShift == sv.stickShift && stickRotate == sv.stickRotate);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return "StickShift=" + stickShift + ", StickRotate=" + stickRotate;
        }

        /// <summary>
        /// Clamps each component to its limit while keeping its sign, e.g. shift 15 with max 10
        /// gives 10 and −15 gives −10. The check uses an open interval, so a value exactly at the
        /// limit is rewritten to the same magnitude.
        /// </summary>
        public StickVector truncate(double maxStickShift, double maxStickRotate)
        {
            double newStickShift = stickShift;
            double newStickRotate = stickRotate;

            if (!Interval.isInOpenInterval(stickShift, -maxStickShift, maxStickShift))
            {
                newStickShift = Math.Sign(newStickShift) * maxStickShift;
            }

            if (!Interval.isInOpenInterval(stickRotate, -maxStickRotate, maxStickRotate))
            {
                newStickRotate = Math.Sign(newStickRotate) * maxStickRotate;
            }
            return new StickVector(newStickShift, newStickRotate);
        }

        /// <summary>
        /// Adds the two components separately; the shift and rotate parts never mix.
        /// </summary>
        public StickVector add(StickVector sv)
        {
            return new StickVector(stickShift + sv.getStickShift(), stickRotate + sv.getStickRotate());
        }

        public StickVector divide(double x)
        {
            return new StickVector(stickShift / x, stickRotate / x);
        }

        public double getStickShift()
        {
            return stickShift;
        }

        public double getStickRotate()
        {
            return stickRotate;
        }
    }

    /// <summary>
    /// Chooses where a supporting kicker should stand, keeping the last choice between regulator
    /// updates and when a new choice would barely move it in z.
    /// </summary>
    public class SupportSpotCalculator
    {
        private readonly Team pTeam;
        private readonly double spotChangeZrange;
        private readonly Regulator regulator;
        /// <summary>
        /// Cached result; null until the first determination.
        /// </summary>
        private Target pBestSupportingSpot;

        public SupportSpotCalculator(Team team, double spotChangeZrange)
        {
            pTeam = team;
            this.spotChangeZrange = spotChangeZrange;
            regulator = new Regulator(Params.SUPPORT_SPOT_UPDATE_INTERVAL);
        }

        /// <summary>
        /// Replaces the cached spot only when none exists yet or Interval.isInOpenRange says the
        /// new z is not within spotChangeZrange of the cached z, so small changes do not make the
        /// supporter jitter.
        /// </summary>
        private void setBestSupportingSpot(double x, double y, double z, Kicker kicker)
        {
            if (pBestSupportingSpot == null ||
                !Interval.isInOpenRange(z, pBestSupportingSpot.getVector().getZ(), spotChangeZrange))
            {
                MyLog.debug("SETTING BEST SUPPORTING SPOT");
                pBestSupportingSpot = new Target(new Vector3D(x, y, z), kicker.getBottomConstraint(), kicker.getUpperConstraint());
            }
        }

        /// <summary>
        /// Returns the cached spot while the regulator is not ready; otherwise recomputes it from
        /// the blocking kicker, or builds a default spot if none exists yet.
        /// </summary>
        public Target determineBestSupportingPosition()
        {
            if (!regulator.IsReady() && pBestSupportingSpot != null)
            {
                return pBestSupportingSpot;
            }

            Kicker blockingKicker = pTeam.getPBlockingKicker();
            // Used only when the blocking kicker is level with the ball in z and sits on the
            // team's right stick.
            if (blockingKicker != null && blockingKicker.atZBall() && blockingKicker.getStick().Equals(pTeam.getStickRight()))
            {
                Stick stickLeft = blockingKicker.getOtherStick();
                double blockingKickerZ = blockingKicker.getPosition().getZ();

                double keepARoomInTheMiddle = Params.SUPPORT_SPOT_STEP_ASIDE;

                double supportSpotZ;
                // Steps toward the middle by the step-aside amount, e.g. z −8 with a step of 3
                // gives −5, and z 8 gives 5.
                if (blockingKickerZ < 0)
                {
                    supportSpotZ = blockingKickerZ + keepARoomInTheMiddle;
                }
                else
                {
                    supportSpotZ = blockingKickerZ - keepARoomInTheMiddle;
                }

                // The spot is computed for the first kicker on the other stick and clamped to that
                // kicker's limits.
                Kicker supKicker = stickLeft.getKicker(0);

                // Support ball position to the opponent attacker's right				
                Vector3D supportingSpot = supKicker.getStick().getBallAvoidanceVector(supportSpotZ, 1.0);
                setBestSupportingSpot(supportingSpot.getX(), supportingSpot.getY(), supportingSpot.getZ(), supKicker);

            }
            else if (pBestSupportingSpot == null)
            {

                // Fallback when nothing applies and no spot exists yet: a ball-avoiding spot at z
                // 0 for the first kicker of the team's left stick.
                Stick stickLeft = pTeam.getStickLeft();
                Kicker supKicker = stickLeft.getKicker(0);
                Vector3D supportingSpot = supKicker.getStick().getBallAvoidanceVector(0, 1.0);
                setBestSupportingSpot(supportingSpot.getX(), supportingSpot.getY(), supportingSpot.getZ(), supKicker);
            }
            return pBestSupportingSpot;
        }

        /// <summary>
        /// Uses the cached spot if one exists, even if stale; only the first call triggers a
        /// determination.
        /// </summary>
        public Vector3D getBestSupportingSpot()
        {
            if (pBestSupportingSpot != null)
            {
                return pBestSupportingSpot.getVector();
            }

            return determineBestSupportingPosition().getVector();
        }
    }

    /// <summary>
    /// A destination whose z is always clamped to the kicker's limits. With a movable object, it
    /// remembers the object's position at creation and shifts by how far the object has moved
    /// since, according to the mode.
    /// </summary>
    public class Target
    {
        private readonly Vector3D vector;
        private readonly TargetMode mode;
        private readonly Ball movableObject;
        /// <summary>
        /// Captured at creation; the offset in getVectorWithOffset is measured from this position.
        /// </summary>
        private readonly Vector3D originalPosition;

        private readonly double bottomConstraint;
        private readonly double upperConstraint;

        /// <summary>
        /// Always ABSOLUTE with no movable object, so getVector and getFutureVector return the
        /// stored vector.
        /// </summary>
        public Target(Vector3D vector, double bottomConstraint, double upperConstraint)
        {
            this.bottomConstraint = bottomConstraint;
            this.upperConstraint = upperConstraint;
            this.vector = new Vector3D(vector.getX(), vector.getY(), getCorrectedZSize(vector.getZ()));
            mode = TargetMode.ABSOLUTE;
            movableObject = null;
            originalPosition = null;
        }
        public Target(Vector3D vector, TargetMode mode, Ball movableObject, double bottomConstraint, double upperConstraint)
        {
            this.bottomConstraint = bottomConstraint;
            this.upperConstraint = upperConstraint;
            this.vector = new Vector3D(vector.getX(), vector.getY(), getCorrectedZSize(vector.getZ()));
            this.mode = mode;
            this.movableObject = movableObject;

            // With no object, both getters return the stored vector whatever the mode.
            if (movableObject != null)
            {
                originalPosition = movableObject.getPosition();
            }
            else
            {
                originalPosition = null;
            }
        }

        /// <summary>
        /// Follows the object's current position.
        /// </summary>
        public Vector3D getVector()
        {
            if (movableObject == null || originalPosition == null)
            {
                return vector;
            }
            Vector3D ballPos = movableObject.getPosition();
            return getVectorWithOffset(ballPos);
        }

        /// <summary>
        /// Same as getVector but follows the object's predicted position, which is what the
        /// steering behaviors aim at.
        /// </summary>
        public Vector3D getFutureVector()
        {
            if (movableObject == null || originalPosition == null)
            {
                return vector;
            }
            Vector3D ballPos = movableObject.getFuturePosition();
            return getVectorWithOffset(ballPos);
        }

        private Vector3D getVectorWithOffset(Vector3D ballPos)
        {
            double movableObjectXOffset = ballPos.getX() - originalPosition.getX();
            double movableObjectYOffset = ballPos.getY() - originalPosition.getY();
            double movableObjectZOffset = ballPos.getZ() - originalPosition.getZ();

            // LEVELRELATIVE moves only X and Y, ZRELATIVE only Z, RELATIVE all three; other modes
            // return the stored vector. Example: stored z 2, object at z 1 at creation and z 4
            // now, ZRELATIVE gives z 5 before clamping.
            switch (mode)
            {
                case TargetMode.LEVELRELATIVE:
                    return new Vector3D(vector.getX() + movableObjectXOffset, vector.getY() + movableObjectYOffset, getCorrectedZSize(vector.getZ()));
                case TargetMode.ZRELATIVE:
                    return new Vector3D(vector.getX(), vector.getY(), getCorrectedZSize(vector.getZ() + movableObjectZOffset));
                case TargetMode.RELATIVE:
                    return new Vector3D(vector.getX() + movableObjectXOffset, vector.getY() + movableObjectYOffset, getCorrectedZSize(vector.getZ() + movableObjectZOffset));
                default:
                    return new Vector3D(vector.getX(), vector.getY(), getCorrectedZSize(vector.getZ()));
            }
        }

        /// <summary>
        /// Keeps z between the two limits; here bottomConstraint is the larger value, e.g. bottom
        /// 10 and upper −10 turn 12 into 10 and −12 into −10.
        /// </summary>
        private double getCorrectedZSize(double z)
        {

            if (z > bottomConstraint)
            {
                return bottomConstraint;
            }
            else if (z < upperConstraint)
            {
                return upperConstraint;
            }
            else
            {
                return z;
            }
        }

        public TargetMode getMode()
        {
            return mode;
        }
        public Ball getMovableObject()
        {
            return movableObject;
        }

        /// <summary>
        /// Two targets are equal only if they share mode, stored vector, movable object and
        /// captured starting position.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            Target t = obj as Target;
            if (t == null)
            {
                return false;
            }
            return (vector.Equals(t.vector) &&
                mode.Equals(t.mode) &&
                object.Equals(movableObject, t.movableObject) &&
                object.Equals(originalPosition, t.originalPosition));
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public override string ToString()
        {
            return vector.ToString() + ", " + mode.ToString();
        }
    }
}
