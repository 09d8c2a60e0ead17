/*
 * Looks up the four sticks, their kicker children, each kicker's six steer markers and the ball in
 * the Unity scene by name, and keeps their transforms and rigidbodies in one lazily created shared
 * instance. The Actual...Wrapper methods build fresh GlobalWrapper snapshots from current values;
 * sticks carry rigidbody data, while kickers carry marker positions instead. The class also drives
 * the scene: the ball can be pushed, stopped, placed at a point or parked, and the two computer
 * sticks take velocities from hand-motion deltas. The references are found only in the
 * constructor, so nullInstance is what makes a later getInstance look the objects up again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Global;
using ModelNamesGlobal = Assets.Scripts.Global.ModelNames;

namespace Assets.Scripts
{
    class WorldObjects
    {
        /// <summary>
        /// Created on the first getInstance call and cleared by nullInstance.
        /// </summary>
        private static WorldObjects instance = null;

        // core
        readonly Transform gameObjectComputerStickLeft;
        readonly Transform gameObjectComputerStickRight;
        readonly Transform gameObjectPlayerStickLeft;
        readonly Transform gameObjectPlayerStickRight;

        readonly Rigidbody rigidbodyComputerStickLeft;
        /// <summary>
        /// Maps each steer marker name to that kicker's marker transform; the constructor fills it
        /// once through addCoordinates, and mapCoordinatesToWrapper reads it.
        /// </summary>
        readonly IDictionary<string, Transform> mapCoordinatesComputerStickLeftKicker1 = new Dictionary<string, Transform>();
        readonly Transform gameObjectComputerStickLeftKicker1;
        readonly Rigidbody rigidbodyComputerStickRight;
        readonly IDictionary<string, Transform> mapCoordinatesComputerStickRightKicker1 = new Dictionary<string, Transform>();
        readonly Transform gameObjectComputerStickRightKicker1;
        readonly IDictionary<string, Transform> mapCoordinatesComputerStickRightKicker2 = new Dictionary<string, Transform>();
        readonly Transform gameObjectComputerStickRightKicker2;
        readonly Rigidbody rigidbodyPlayerStickLeft;
        readonly IDictionary<string, Transform> mapCoordinatesPlayerStickLeftKicker1 = new Dictionary<string, Transform>();
        readonly Transform gameObjectPlayerStickLeftKicker1;
        readonly Rigidbody rigidbodyPlayerStickRight;
        readonly IDictionary<string, Transform> mapCoordinatesPlayerStickRightKicker1 = new Dictionary<string, Transform>();
        readonly Transform gameObjectPlayerStickRightKicker1;
        readonly IDictionary<string, Transform> mapCoordinatesPlayerStickRightKicker2 = new Dictionary<string, Transform>();
        readonly Transform gameObjectPlayerStickRightKicker2;

        readonly Rigidbody rigidbodyBall;
        readonly Transform gameObjectBall;

        readonly double ballRadius;
        /// <summary>
        /// Both radii are computed once in the constructor; kickerRadius is a single value measured
        /// on the first kicker of the left computer stick.
        /// </summary>
        readonly double kickerRadius;

        /// <summary>
        /// Set by BallHide and cleared by BallReset; starts false.
        /// </summary>
        bool ballHidden;

        /// <summary>
        /// Every named object must exist when this runs: GameObject.Find returns null for a missing
        /// name, and the following .transform access then throws. The SphereCollider cast throws as
        /// well if the ball's collider is another type. Kickers and markers use Transform.Find,
        /// which searches direct children only.
        /// </summary>
        public WorldObjects()
        {
            //left stick objects
            string leftStickGameObjectName = ModelNamesGlobal.COMPUTER_STICK_LEFT;
            this.gameObjectComputerStickLeft = GameObject.Find(leftStickGameObjectName).transform;
            this.rigidbodyComputerStickLeft = gameObjectComputerStickLeft.rigidbody;
            // The kicker child's name is KICKER with a 1-based index appended; this stick has only
            // index 1.
            this.gameObjectComputerStickLeftKicker1 =
                gameObjectComputerStickLeft.Find(ModelNamesGlobal.KICKER + 1);
            this.addCoordinates(gameObjectComputerStickLeftKicker1, mapCoordinatesComputerStickLeftKicker1);

            //right stick objects
            string rightStickGameObjectName = ModelNamesGlobal.COMPUTER_STICK_RIGHT;
            this.gameObjectComputerStickRight = GameObject.Find(rightStickGameObjectName).transform;
            this.rigidbodyComputerStickRight = gameObjectComputerStickRight.rigidbody;
            this.gameObjectComputerStickRightKicker1 =
                gameObjectComputerStickRight.Find(ModelNamesGlobal.KICKER + 1);
            this.addCoordinates(gameObjectComputerStickRightKicker1, mapCoordinatesComputerStickRightKicker1);
            this.gameObjectComputerStickRightKicker2 =
                gameObjectComputerStickRight.Find(ModelNamesGlobal.KICKER + 2);
            this.addCoordinates(gameObjectComputerStickRightKicker2, mapCoordinatesComputerStickRightKicker2);

            //playerLeftStick objects
            string playerLeftStickGameObjectName = ModelNamesGlobal.PLAYER_STICK_LEFT;
            this.gameObjectPlayerStickLeft = GameObject.Find(playerLeftStickGameObjectName).transform;
            this.rigidbodyPlayerStickLeft = gameObjectPlayerStickLeft.rigidbody;
            this.gameObjectPlayerStickLeftKicker1 =
                gameObjectPlayerStickLeft.Find(ModelNamesGlobal.KICKER + 1);
            this.addCoordinates(gameObjectPlayerStickLeftKicker1, mapCoordinatesPlayerStickLeftKicker1);

            //playerRightStick objects
            string playerRightStickGameObjectName = ModelNamesGlobal.PLAYER_STICK_RIGHT;
            this.gameObjectPlayerStickRight = GameObject.Find(playerRightStickGameObjectName).transform;
            this.rigidbodyPlayerStickRight = gameObjectPlayerStickRight.rigidbody;
            this.gameObjectPlayerStickRightKicker1 =
                gameObjectPlayerStickRight.Find(ModelNamesGlobal.KICKER + 1);
            this.addCoordinates(gameObjectPlayerStickRightKicker1, mapCoordinatesPlayerStickRightKicker1);
            this.gameObjectPlayerStickRightKicker2 =
                gameObjectPlayerStickRight.Find(ModelNamesGlobal.KICKER + 2);
            this.addCoordinates(gameObjectPlayerStickRightKicker2, mapCoordinatesPlayerStickRightKicker2);

            //ball object
            this.gameObjectBall = GameObject.Find(ModelNamesGlobal.BALL).transform;
            this.rigidbodyBall = gameObjectBall.rigidbody;

            //settings vars
            this.ballRadius = ((SphereCollider)gameObjectBall.collider).radius;
            // Distance between the middle and bottom markers of that kicker, taken through
            // getXYVector and distanceTo on their world positions at construction, so later stick
            // movement does not change it.
            this.kickerRadius = new Vector3D(gameObjectComputerStickLeftKicker1.transform.Find(ModelNamesGlobal.STEER_MIDDLE).transform.position)
                                     .getXYVector().distanceTo(new Vector3D(gameObjectComputerStickLeftKicker1.transform.Find(ModelNamesGlobal.STEER_BOTTOM).transform.position).getXYVector());

        }

        /// <summary>
        /// Stores the six marker children under their own names; the names must be distinct because
        /// Dictionary.Add throws on a duplicate key. A marker missing from the kicker is stored as
        /// null, and reading its position in mapCoordinatesToWrapper would then throw.
        /// </summary>
        private void addCoordinates(Transform kickerObject, IDictionary<string, Transform> mapCoordinates)
        {
            mapCoordinates.Add(ModelNamesGlobal.STEER_BOTTOM, kickerObject.transform.Find(ModelNamesGlobal.STEER_BOTTOM));
            mapCoordinates.Add(ModelNamesGlobal.STEER_LEFT, kickerObject.transform.Find(ModelNamesGlobal.STEER_LEFT));
            mapCoordinates.Add(ModelNamesGlobal.STEER_RIGHT, kickerObject.transform.Find(ModelNamesGlobal.STEER_RIGHT));
            mapCoordinates.Add(ModelNamesGlobal.STEER_FRONT, kickerObject.transform.Find(ModelNamesGlobal.STEER_FRONT));
            mapCoordinates.Add(ModelNamesGlobal.STEER_BACK, kickerObject.transform.Find(ModelNamesGlobal.STEER_BACK));
            mapCoordinates.Add(ModelNamesGlobal.STEER_MIDDLE, kickerObject.transform.Find(ModelNamesGlobal.STEER_MIDDLE));
        }

        /// <summary>
        /// The first call builds the instance, so it must come after the scene objects exist; later
        /// calls return the same object and the references found at that time.
        /// </summary>
        public static WorldObjects getInstance()
        {
            if (instance == null)
            {
                instance = new WorldObjects();
            }

            return instance;
        }

        /// <summary>
        /// An instance method that clears the static field for every caller, so the next
        /// getInstance repeats all scene lookups.
        /// </summary>
        public void nullInstance()
        {
            instance = null;
        }

        public double BallRadius
        {
            get { return ballRadius; }
        }

        public double KickerRadius
        {
            get { return kickerRadius; }
        }

        /// <summary>
        /// Each call builds new wrappers from the ball's transform position and its rigidbody
        /// velocity, angular velocity and position, with no marker map; Vector3 is a struct, so the
        /// values passed are copies taken at that moment.
        /// </summary>
        public GlobalWrapper ActualBallWrapper()
        {
            return new GlobalWrapper(new GameObjectWrapper(this.gameObjectBall.position), new RigidbodyWrapper(this.rigidbodyBall.velocity, this.rigidbodyBall.angularVelocity, this.rigidbodyBall.position), null);
        }

        public GlobalWrapper ActualComputerStickLeftWrapper()
        {
            return new GlobalWrapper(new GameObjectWrapper(this.gameObjectComputerStickLeft.position), new RigidbodyWrapper(this.rigidbodyComputerStickLeft.velocity, this.rigidbodyComputerStickLeft.angularVelocity, this.rigidbodyComputerStickLeft.position), null);
        }

        /// <summary>
        /// A kicker snapshot carries the kicker position and a fresh marker-position map but no
        /// rigidbody data; this stick yields a one-element list.
        /// </summary>
        public IList<GlobalWrapper> ActualComputerStickLeftKickersWrapper()
        {
            IList<GlobalWrapper> retVal = new List<GlobalWrapper>();
            retVal.Add(new GlobalWrapper(new GameObjectWrapper(this.gameObjectComputerStickLeftKicker1.position), null, mapCoordinatesToWrapper(mapCoordinatesComputerStickLeftKicker1)));

            return retVal;
        }

        public GlobalWrapper ActualComputerStickRightWrapper()
        {
            return new GlobalWrapper(new GameObjectWrapper(this.gameObjectComputerStickRight.position), new RigidbodyWrapper(this.rigidbodyComputerStickRight.velocity, this.rigidbodyComputerStickRight.angularVelocity, this.rigidbodyComputerStickRight.position), null);
        }

        /// <summary>
        /// Two entries, Kicker1 then Kicker2, in that order.
        /// </summary>
        public IList<GlobalWrapper> ActualComputerStickRightKickersWrapper()
        {
            IList<GlobalWrapper> retVal = new List<GlobalWrapper>();
            retVal.Add(new GlobalWrapper(new GameObjectWrapper(this.gameObjectComputerStickRightKicker1.position), null, mapCoordinatesToWrapper(mapCoordinatesComputerStickRightKicker1)));
            retVal.Add(new GlobalWrapper(new GameObjectWrapper(this.gameObjectComputerStickRightKicker2.position), null, mapCoordinatesToWrapper(mapCoordinatesComputerStickRightKicker2)));

            return retVal;
        }

        public GlobalWrapper ActualPlayerStickLeftWrapper()
        {
            return new GlobalWrapper(new GameObjectWrapper(this.gameObjectPlayerStickLeft.position), new RigidbodyWrapper(this.rigidbodyPlayerStickLeft.velocity, this.rigidbodyPlayerStickLeft.angularVelocity, this.rigidbodyPlayerStickLeft.position), null);
        }

        public IList<GlobalWrapper> ActualPlayerStickLeftKickersWrapper()
        {
            IList<GlobalWrapper> retVal = new List<GlobalWrapper>();
            retVal.Add(new GlobalWrapper(new GameObjectWrapper(this.gameObjectPlayerStickLeftKicker1.position), null, mapCoordinatesToWrapper(mapCoordinatesPlayerStickLeftKicker1)));

            return retVal;
        }

        public GlobalWrapper ActualPlayerStickRightWrapper()
        {
            return new GlobalWrapper(new GameObjectWrapper(this.gameObjectPlayerStickRight.position), new RigidbodyWrapper(this.rigidbodyPlayerStickRight.velocity, this.rigidbodyPlayerStickRight.angularVelocity, this.rigidbodyPlayerStickRight.position), null);
        }

        public IList<GlobalWrapper> ActualPlayerStickRightKickersWrapper()
        {
            IList<GlobalWrapper> retVal = new List<GlobalWrapper>();
            retVal.Add(new GlobalWrapper(new GameObjectWrapper(this.gameObjectPlayerStickRightKicker1.position), null, mapCoordinatesToWrapper(mapCoordinatesPlayerStickRightKicker1)));
            retVal.Add(new GlobalWrapper(new GameObjectWrapper(this.gameObjectPlayerStickRightKicker2.position), null, mapCoordinatesToWrapper(mapCoordinatesPlayerStickRightKicker2)));

            return retVal;
        }

        /// <summary>
        /// Builds a new dictionary with the same keys and each marker's current world position, so
        /// every call returns a separate snapshot.
        /// </summary>
        private IDictionary<string, GameObjectWrapper> mapCoordinatesToWrapper(IDictionary<string, Transform> mapCoordinates)
        {
            IDictionary<string, GameObjectWrapper> retVal = new Dictionary<string, GameObjectWrapper>();
            foreach (KeyValuePair<string, Transform> entry in mapCoordinates)
            {
                retVal.Add(entry.Key, new GameObjectWrapper(entry.Value.position));
            }

            return retVal;
        }

        /// <summary>
        /// Adds a horizontal force with no vertical part, using Unity's default force mode; the
        /// integer components become floats, and the effect shows on the next physics step.
        /// </summary>
        public void BallMove(int x, int z)
        {
            this.rigidbodyBall.AddForce(x, 0f, z);
        }

        /// <summary>
        /// Stops the ball before moving it so no old velocity carries over. It then puts the ball's
        /// centre at height ballRadius over (x, z), which places its lowest point at y = 0, and
        /// marks it as not hidden.
        /// </summary>
        public void BallReset(double x, double z)
        {
            this.BallStop();
            this.rigidbodyBall.position = new Vector3((float)x, (float)this.ballRadius, (float)z);
            this.ballHidden = false;
        }

        /// <summary>
        /// Stops the ball and moves it to a fixed point, setting the flag that BallHidden reports
        /// until the next BallReset.
        /// </summary>
        public void BallHide()
        {
            this.BallStop();
            this.rigidbodyBall.position = new Vector3(500f, -500f, 500f);
            this.ballHidden = true;
        }

        /// <summary>
        /// Zeroes linear and angular velocity but leaves position unchanged; BallReset and BallHide
        /// both call it first.
        /// </summary>
        public void BallStop()
        {
            this.rigidbodyBall.velocity = new Vector3(0f, 0f, 0f);
            this.rigidbodyBall.angularVelocity = new Vector3(0f, 0f, 0f);
        }

        public bool BallHidden
        {
            get { return this.ballHidden; }
        }

        /// <summary>
        /// Each call overwrites the stick's velocity and angular velocity rather than adding to
        /// them. Both act along the stick's local z axis, which TransformDirection converts to
        /// world space because Rigidbody velocities are given in world space.
        /// </summary>
        public void ComputerStickLeftApplyHandMotion(float deltaX, float deltaY)
        {
            // Shift speed scales linearly with deltaX through REAL_SHIFT_SPEED_UNIT and the
            // FIXED_FRAMERATE / AI_UPDATE_INTERVAL ratio, so the sign of deltaX chooses the
            // direction and zero stops the shift.
            this.rigidbodyComputerStickLeft.velocity = gameObjectComputerStickLeft.TransformDirection(new Vector3(0, 0,
                                                                                                                   (float)Params.REAL_SHIFT_SPEED_UNIT * (Params.FIXED_FRAMERATE / Params.AI_UPDATE_INTERVAL) * deltaX));
            // Uses -deltaY, so a positive deltaY spins the stick in the negative sense about its
            // local z axis, scaled by ROTATE_COEF / 40 and the same framerate ratio as the shift.
            this.rigidbodyComputerStickLeft.angularVelocity = gameObjectComputerStickLeft.TransformDirection(new Vector3(0, 0,
                                                                                                                         -deltaY * (Params.ROTATE_COEF / 40f) * (Params.FIXED_FRAMERATE / Params.AI_UPDATE_INTERVAL)));
        }

        /// <summary>
        /// Same computation as the left computer stick, applied to the right one; the class has no
        /// such method for the player sticks.
        /// </summary>
        public void ComputerStickRightApplyHandMotion(float deltaX, float deltaY)
        {
            this.rigidbodyComputerStickRight.velocity = gameObjectComputerStickRight.TransformDirection(new Vector3(0, 0,
                                                                                                                    (float)Params.REAL_SHIFT_SPEED_UNIT * (Params.FIXED_FRAMERATE / Params.AI_UPDATE_INTERVAL) * deltaX));
            this.rigidbodyComputerStickRight.angularVelocity = gameObjectComputerStickRight.TransformDirection(new Vector3(0, 0,
                                                                                                                          -deltaY * (Params.ROTATE_COEF / 40f) * (Params.FIXED_FRAMERATE / Params.AI_UPDATE_INTERVAL)));
        }

    }
}
