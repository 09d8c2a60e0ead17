/*
 * Wraps the ball's rigidbody, read through a GlobalWrapper, and exposes its position, velocity,
 * predicted next position and a coarse speed class along x. UpdateWrapper must run before any
 * getter that reads the rigidbody, because getRB dereferences the stored wrapper. getPosition pins
 * y to the radius, so callers see the ball on the table plane; getRealPosition keeps the true y.
 * Two balls compare equal by name, and the constructor always sets the same name.
 */
using Assets.Scripts.AI;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Rigidbodies;
using System;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class Ball : IMovable
    {
        /// <summary>
        /// Ball events passed to kick-off preparation and to InfoBoard, which maps OUT, UNREACHABLE
        /// and START to their own texts and every other event to no text.
        /// </summary>
        public enum Event
        {
            START,
            GOAL,
            ERROR,
            OUT,
            UNREACHABLE,
            ATTEMPT_TIMEOUT,
            END
        }

        /// <summary>
        /// Positive values stand for positive x velocity and negative values for negative x
        /// velocity; getSpeed picks one from the thresholds 12 and 16.
        /// </summary>
        public enum Speed
        {
            fastLeft = 2,
            slowLeft = 1,
            neutral = 0,
            slowRight = -1,
            fastRight = -2
        }


        private readonly string strName;
        private readonly double distUnit;
        private readonly double radius;

        /// <summary>
        /// Null until UpdateWrapper is called.
        /// </summary>
        private GlobalWrapper globalWrapper;

        public Ball(double distUnit, double radius)
        {
            this.strName = ModelNames.BALL;
            this.distUnit = distUnit; //pomer RigthBodyUnit ku vzdalenosti v Unity
            this.radius = radius;
        }
        public void UpdateWrapper(GlobalWrapper globalWrapper)
        {
            this.globalWrapper = globalWrapper;
        }

        public string getStrName()
        {
            return strName;
        }

        private RigidbodyWrapper getRB()
        {
            return globalWrapper.RigidbodyWrapper;
        }

        public double[] getProperties()
        {
            double[] properties = { radius };
            return properties;
        }

        public Vector3D getVelocity()
        {
            return new Vector3D(getRB().Velocity);
        }

        public Vector3D getAngularVelocity()
        {
            return new Vector3D(getRB().AngularVelocity);
        }

        public bool isNearSide()
        {
            Vector3D position = this.getPosition();
            double distance = 8.0;
            // True when z lies within 8 of either end of the stick range, so the ball must be more
            // than 8 inside both limits to count as away from the side.
            if (position.getZ() > (Params.MAX_STICK_Z_RANGE - distance) || position.getZ() < (-Params.MAX_STICK_Z_RANGE + distance))
            {
                return true;
            }
            return false;
        }

        public Vector3D getPosition()
        {
            Vector3 pos = getRB().Position;
            return new Vector3D(pos.x, radius, pos.z);
        }

        public Vector3D getRealPosition()
        {
            return new Vector3D(getRB().Position);
        }

        /// <summary>
        /// Vypocitej polohu mice v dalsim cyklu.
        /// </summary>
        public Vector3D getFuturePosition()
        {
            // Linear extrapolation over one AI update on x and z only, with velocity scaled by
            // distUnit. For example, velocity x of 10, distUnit 0.5 and an interval of 0.02 move x
            // by 0.1; y stays at the radius.
            Vector3D v = getVelocity();
            double x = getPosition().getX() + Params.AI_UPDATE_INTERVAL * (v.getX() * this.getDistUnit());
            double y = getPosition().getY();
            double z = getPosition().getZ() + Params.AI_UPDATE_INTERVAL * (v.getZ() * this.getDistUnit());
            return new Vector3D(x, y, z);
        }


        public double getRadius()
        {
            return radius;
        }
        public double getDistUnit()
        {
            return distUnit;
        }

        /// <summary>
        /// Every Ball gets the same name in its constructor, so any two Ball instances are equal
        /// here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj) return true;
            Ball ball = obj as Ball;
            return ball != null && strName.Equals(ball.strName);
        }

        public override int GetHashCode()
        {
            return strName.GetHashCode();
        }

        /// <summary>
        /// Bands on raw x velocity. At 14 the result is slowLeft, at 12 it is neutral (12 &gt; 12
        /// fails), and at -12 it is slowRight (-12 &gt; -12 fails, -12 &gt; -16 holds).
        /// </summary>
        public Ball.Speed getSpeed()
        {
            double x = this.getRB().Velocity.x;
            if (x > 16.0)
                return Ball.Speed.fastLeft;
            if (x > 12.0)
                return Ball.Speed.slowLeft;
            if (x > -12.0)
                return Ball.Speed.neutral;
            if (x > -16.0)
                return Ball.Speed.slowRight;
            if (x <= -16.0)
                return Ball.Speed.fastRight;
            // Reached only when x is NaN, since NaN fails every comparison above.
            MyLog.info("ERROR - situace, ktera by nikdy nemela nastat");
            return Ball.Speed.neutral;
        }
    }
}
