/*
 * Finds the table object's child transform with this goal's name and derives a center and two post
 * points on the z axis from the half-width of its BoxCollider. Construction therefore needs the
 * table object, that child and a BoxCollider to exist. Goals are counted by comparing the pitch's
 * last collision object with this goal's name, and two goals are equal when their names match.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class Goal
    {
        private readonly Transform gameObject;
        private readonly Vector3D vTopPost;
        private readonly Vector3D vBottomPost;
        private readonly Vector3D vFacing;
        private readonly Vector3D vCenter;
	
        private readonly string strName;
	
        private int iNumGoalsScored;
	
        public Goal(string strName)
        {
            this.strName = strName;

            GameObject table = GameObject.Find(ModelNames.TABLE);
            gameObject = table.transform.Find(strName);

            double x = gameObject.position.x;
            vCenter = new Vector3D(x, 0, gameObject.position.z);
            // The bottom post sits at center plus half the collider's x size and the top post at
            // center minus it. With a center z of 0 and a size of 4, bottom is 2 and top is -2, so
            // bottom z is the larger value.
            vBottomPost = new Vector3D(x, 0, vCenter.getZ() + ((BoxCollider) gameObject.collider).size.x/2);
            vTopPost = new Vector3D(x, 0, vCenter.getZ() - ((BoxCollider) gameObject.collider).size.x/2);
            vFacing = null;
        }

        public Vector3D getVBottomPost()
        {
            return vBottomPost;
        }
        public Vector3D getVTopPost()
        {
            return vTopPost;
        }
        public Vector3D getVFacing()
        {
            return vFacing;
        }
        public Vector3D getVCenter()
        {
            return vCenter;
        }
        public int getINumGoalsScored()
        {
            return iNumGoalsScored;
        }

        public void resetGoalsScored()
        {
            iNumGoalsScored = 0;
        }
        /// <summary>
        /// Clears the pitch's collision object after a match, so one collision is counted only once
        /// even if this is polled again.
        /// </summary>
        public bool scored(Ball ball)
        {
            if (GameScript.pitch.getCollisionObject() == strName)
            {
                iNumGoalsScored++;
                GameScript.pitch.nullCollisionObject();
                return true;
            }
            return  false;
        }
	
        public bool isInside(double z)
        {
            // z is tested against the bottom post z (the larger) and the top post z (the smaller),
            // in that order.
            return Interval.isInClosedInterval(z, this.getVBottomPost().getZ(), this.getVTopPost().getZ());
        }
        public override bool Equals(System.Object obj)
        {
            if (this == obj) return true;
            Goal goal = obj as Goal;
            return goal != null && this.strName.Equals(goal.strName);
        }

        public override int GetHashCode()
        {
            return strName.GetHashCode();
        }
    }
}
