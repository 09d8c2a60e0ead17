/*
 * Models one rod. It tracks the kickers mounted on it, reads position and velocity from the
 * physics wrapper it was given, and each tick turns the steering of its kicker that controls the
 * team into a single StickVector. registerKicker widens the rod's z range so it covers every
 * registered kicker's zone. The constructor precomputes two ball-avoidance points, which later
 * calls reuse with a z chosen by the caller. Wrappers can be swapped at run time through
 * UpdateWrapper and UpdateKickersWrappers, and every position and velocity getter reads the
 * current wrapper. Two rods are equal when their id strings are equal.
 */
using System.Collections.Generic;
using Assets.Scripts.Global;
using Assets.Scripts.Rigidbodies;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class Stick : IMovable
    {
        private readonly Team team;

        private readonly string strName;
        private readonly string id;

        private readonly IList<Kicker> listKickers;

        private readonly double maxStickShift;

        private readonly double maxStickRotate;

        private const int iStickShift = 95;

        private readonly Vector2D positiveBallAvoidanceVector;  // Counts with expected direction of movement.
        private readonly Vector2D negativeBallAvoidanceVector; // Counts with expected direction of movement.
        /// <summary>
        /// Both start at 0, so after registration the range always contains 0. If every zone bottom
        /// is below 0, zMax stays 0; if every zone top is above 0, zMin stays 0.
        /// </summary>
        private double zMin = 0;
        private double zMax = 0;
        private readonly double rotateSpeedDistUnit;
        private readonly double realShiftSpeedUnit;
        private readonly double realRotateSpeedUnit;
        private GlobalWrapper globalWrapper;
        /// <summary>
        /// Steering result of the latest update call; until then it is an empty StickVector.
        /// </summary>
        private StickVector svResult;
        /// <summary>
        /// Velocities sampled at the end of update, so readers get the values from that tick rather
        /// than live physics.
        /// </summary>
        private double recentZLinearVelocity;
        private double recentZAngularVelocity;

        public Stick(Team team, string strName, GlobalWrapper globalWrapper, double maxStickShift, double maxStickRotate, double rotateSpeedDistUnit, double realShiftSpeedUnit, double realRotateSpeedUnit, string id)
        {
            this.team = team;
            this.listKickers = new List<Kicker>();
            this.strName = strName;
            this.id = id;
            this.maxStickShift = maxStickShift;
            this.maxStickRotate = maxStickRotate;
            this.rotateSpeedDistUnit = rotateSpeedDistUnit;
            this.realShiftSpeedUnit = realShiftSpeedUnit;
            this.realRotateSpeedUnit = realRotateSpeedUnit;
            this.globalWrapper = globalWrapper;

            // globalWrapper is assigned above because getPosX, used next, reads it. The targets
            // sit one unit below (positive) and above (negative) the rod's x, at ball-radius
            // height and z 0. getAvoidanceVector also needs team.getPitch() and its ball to exist
            // already.
            double environReach = 1;
            double ballHeightOffset = WorldObjects.getInstance().BallRadius;
            Vector3D positiveBallAvoidanceTarget = new Vector3D(getPosX() - environReach, ballHeightOffset, 0);
            Vector3D negativeBallAvoidanceTarget = new Vector3D(getPosX() + environReach, ballHeightOffset, 0);

            // Only the x-y part is kept; getBallAvoidanceVector adds z on each call.
            this.positiveBallAvoidanceVector = getAvoidanceVector(positiveBallAvoidanceTarget, 1).getXYVector();
            this.negativeBallAvoidanceVector = getAvoidanceVector(negativeBallAvoidanceTarget, -1).getXYVector();

            this.svResult = new StickVector();
        }

        public void UpdateWrapper(GlobalWrapper globalWrapper)
        {
            this.globalWrapper = globalWrapper;
        }

        /// <summary>
        /// Pairs wrappers with kickers by registration order. The list must hold at least as many
        /// entries as there are kickers, and extra entries are ignored.
        /// </summary>
        public void UpdateKickersWrappers(IList<GlobalWrapper> kickerWrappers)
        {
            for (int i = 0; i < this.listKickers.Count; i++)
            {
                this.listKickers[i].UpdateWrapper(kickerWrappers[i]);
            }
        }

        public StickVector SvResult
        {
            get
            {
                return this.svResult;
            }
        }

        /// <summary>
        /// Adds the steering of each kicker on this rod that equals the team's controlling kicker.
        /// When the controller sits on the other rod, the result stays an empty StickVector. The
        /// result replaces SvResult, and the current z velocities are cached.
        /// </summary>
        public StickVector update()
        {
            StickVector nextSvResult = new StickVector();

            // iteration over controlling kicker
            foreach (Kicker kicker in listKickers)
            {
                if (kicker.Equals(kicker.getTeam().getPControllingKicker()))
                {
                    nextSvResult = nextSvResult.add(kicker.getSteering().calculate());
                }
            }
            this.svResult = nextSvResult;

            this.recentZLinearVelocity = getLinearZVelocity();
            this.recentZAngularVelocity = getAngularVelocity().getZ();

            return nextSvResult;
        }

        private RigidbodyWrapper getRB()
        {
            return this.globalWrapper.RigidbodyWrapper;
        }

        public double getLinearZVelocity()
        {
            return this.getRB().Velocity.z;
        }

        public void registerKicker(Kicker kicker)
        {
            this.listKickers.Add(kicker);

            // A zone's bottom is its larger z and its top the smaller, so bottom feeds zMax and
            // top feeds zMin. Example: zones with bottom/top 12/0 and 0/-14 give zMax 12 and zMin
            // -14.
            double currentKickerMaxZPos = kicker.getZone().getBottom();
            double currentKickerMinZPos = kicker.getZone().getTop();
            if (currentKickerMaxZPos > zMax)
                zMax = currentKickerMaxZPos;
            if (currentKickerMinZPos < zMin)
                zMin = currentKickerMinZPos;
        }

        public bool isInFront(double x)
        {
            return x > getPosX();
        }

        public bool isBehind(double x)
        {
            return x < getPosX();
        }

        public bool isBehindZone(double x)
        {
            // Uses the first registered kicker's zone, so at least one kicker must be registered.
            // Returns true when x is below that zone's right edge, which is its center minus 20.
            return x < this.listKickers[0].getZone().getRight();
        }

        public string getStrId()
        {
            return id;
        }

        public int getStickShift()
        {
            return iStickShift;
        }

        public Vector3D getAngularVelocity()
        {
            return new Vector3D(getRB().AngularVelocity);
        }

        public double getPosY()
        {
            return this.globalWrapper.GameObjectWrapper.Position.y;
        }

        public double getPosX()
        {
            return this.globalWrapper.GameObjectWrapper.Position.x;
        }

        public double getZMin()
        {
            return zMin;
        }

        public double getZMax()
        {
            return zMax;
        }

        public double getMaxStickShift()
        {
            return maxStickShift;
        }

        public double getMaxStickRotate()
        {
            return maxStickRotate;
        }

        public Vector3D getBallAvoidanceVector(double z, double direction)
        {
            // A direction above 0 selects the precomputed positive point; zero or a negative value
            // selects the negative one.
            if (direction > 0)
            {
                return new Vector3D(this.positiveBallAvoidanceVector.getX(), this.positiveBallAvoidanceVector.getY(), z);
            }
            return new Vector3D(this.negativeBallAvoidanceVector.getX(), this.negativeBallAvoidanceVector.getY(), z);
        }

        /// <summary>
        /// Builds the circle whose diameter runs from the rod (x, y) to the target, then intersects
        /// it with a circle of avoidance radius around the target. For any point P on the first
        /// circle, the angle at P between rod and target is a right angle, so the line from the rod
        /// to P just touches the avoidance circle. A basicDirection above 0 uses the front offset
        /// and the first intersection; otherwise the rear offset and the second. The list must hold
        /// two points, which requires the avoidance radius not to exceed the rod-to-target
        /// distance. The target's z is kept.
        /// </summary>
        public Vector3D getAvoidanceVector(Vector3D target, double basicDirection)
        {
            double ballRadius = this.team.getPitch().getBall().getRadius();

            Vector2D hitterPos = new Vector2D(this.getPosX(), this.getPosY());
            Vector2D targetPos = target.getXYVector();
            double distance = hitterPos.distanceTo(targetPos);

            Vector2D circleCenter = new Vector2D((hitterPos.getX() + targetPos.getX()) / 2, (hitterPos.getY() + targetPos.getY()) / 2);
            double circleRadius = distance / 2;

            double avoidanceRadius;
            if (basicDirection > 0)
            {
                avoidanceRadius = ballRadius + Params.GEOMETRY_AVOIDANCE_OFFSET_FRONT;
            }
            else
            {
                avoidanceRadius = ballRadius + Params.GEOMETRY_AVOIDANCE_OFFSET_REAR;
            }

            IList<Vector2D> twoCirclesIntersections = Geometry.twoCirclesIntersections(circleCenter, circleRadius, targetPos, avoidanceRadius);

            Vector2D xyVector;
            if (basicDirection > 0)
            {
                xyVector = twoCirclesIntersections[0];
            }
            else
            {
                xyVector = twoCirclesIntersections[1];
            }

            return new Vector3D(xyVector.getX(), xyVector.getY(), target.getZ());
        }

        public double getRotateSpeedDistUnit()
        {
            return rotateSpeedDistUnit;
        }

        public double getRealShiftSpeedUnit()
        {
            return realShiftSpeedUnit;
        }

        public double getRealRotateSpeedUnit()
        {
            throw new System.Exception("Neni to definovane, potreba nejdriv zmerit");
        }

        public Kicker getKicker(int i)
        {
            return listKickers[i];
        }

        public int getNumKickers()
        {
            return listKickers.Count;
        }

        public double getRecentZLinearVelocity()
        {
            return recentZLinearVelocity;
        }

        public double getRecentZAngularVelocity()
        {
            return recentZAngularVelocity;
        }

        public Vector3D getFuturePosition()
        {
            throw new System.Exception("Future position pro stick - zatim jsem ji nedodelal");
        }

        public Vector3D getVelocity()
        {
            return new Vector3D(getRB().Velocity);
        }

        public Vector3D getPosition()
        {
            throw new System.Exception("Position pro stick - zatim jsem ji nedodelal");
        }

        public double[] getProperties()
        {
            throw new System.Exception("Properties pro stick - zatim jsem ji nedodelal");
        }

        /// <summary>
        /// Equality and hash code both use only id, so Stick objects with the same id match; Team
        /// compares rods through this Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            Stick stick = obj as Stick;
            if (stick == null)
                return false;
            return this.id.Equals(stick.id);
        }

        public override int GetHashCode()
        {
            return this.id.GetHashCode();
        }
    }
}
