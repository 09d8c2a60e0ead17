/*
 * Traps the ball before an attack. enter clears the steering queue and queues an optional sidestep
 * off the ball's Z line, an approach at the ball's X and Y, a slide onto the ball's Z, and a move
 * three radii past the ball, all at the skill's clamp speed with seek and target level on. When
 * that queue completes, execute switches to StopBallState and queues an orbit to the other side of
 * the ball, and if the ball leaves the kicker's area the state returns to WaitPrepareState.
 */
using System;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;
using Interval = Assets.Scripts.Utils.Interval;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates {
    public class ClampBallState :IState<Kicker> {
        /// <summary>
        /// Sign of stick X minus ball X at entry (-1, 0 or 1); enter passes it to the avoidance
        /// vector, and execute passes its negation for the orbit.
        /// </summary>
        private double basicDirection;
        
        public ClampBallState() {
        }

        public void enter(Kicker entity) {
            entity.requestControll();
            entity.getSteering().setTargetLevelOn();
            Ball ball = entity.getTeam().getPitch().getBall();

            Vector3D ballPosition = entity.getBallPosition();

            Vector3D kickerPosition = entity.getPosition();
            double ballRadius = entity.getTeam().getPitch().getBall().getProperties()[0];
            basicDirection = Math.Sign(entity.getStick().getPosX() - ballPosition.getX());

            // Grundstellung
            entity.getSteering().clearTargets();
            double firstStepPosition = kickerPosition.getZ();
            double offsetUntilRadius;
            if (Interval.isInOpenRange(kickerPosition.getZ(), ballPosition.getZ(), 2 * ballRadius))
 {
                // Moves out to exactly two radii from the ball's Z on the side the kicker is
                // already on: radius 2 and a kicker 1 above the ball gives +(4 − 1) = +3. When the
                // two Z values are equal, Math.Sign gives 0 and no shift is made.
                offsetUntilRadius = Math.Sign(kickerPosition.getZ() - ballPosition.getZ()) * (2 * ballRadius - Math.Abs(kickerPosition.getZ() - ballPosition.getZ()));
                firstStepPosition += offsetUntilRadius;
                entity.getSteering().addTarget(new Vector3D(kickerPosition.getX(), kickerPosition.getY(), firstStepPosition));
            }

            Vector3D zTarget = entity.getAvoidanceVector(new Vector3D(ballPosition.getX(), ballPosition.getY(), firstStepPosition), basicDirection);
            entity.getSteering().addTarget(zTarget);
            Vector3D clampTarget = new Vector3D(zTarget.getX(), zTarget.getY(), ballPosition.getZ());
            entity.getSteering().addTarget(clampTarget, TargetMode.RELATIVE, ball);

            double sign;
            if (entity.getZone().isInUpperHalf(ballPosition.getZ()))
 {
                sign = 1;
            } else {
                sign = -1;
            }

            // The final target lies three radii past the ball in Z, toward positive Z in the
            // zone's upper half and toward negative Z otherwise; ball Z 10 with radius 2 in the
            // upper half gives 16.
            double positionBehind = ballPosition.getZ() + sign * (3 * ballRadius);
            entity.getSteering().addTarget(new Vector3D(ballPosition.getX(), ballPosition.getY(), positionBehind), TargetMode.LEVELRELATIVE, ball);
            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getClampBallShift(), entity.getSkill().getClampBallRotate()));
            entity.getSteering().setSeekOn();
        }

        public void execute(Kicker entity) {
            Vector3D ballPosition = entity.getBallPosition();
            
                // After the switch to StopBallState, two targets are queued. The first is a point
                // beside the stick at the kicker's Z on the opposite side (-basicDirection); the
                // second is the ball-relative avoidance point on that same side.
                if (entity.getSteering().isMovementCompleted()) {
                    Ball ball = entity.getTeam().getPitch().getBall();
                    entity.getFSM().changeState(new StopBallState());
                    Vector3D kickerPosition = entity.getPosition();
                    Vector3D orbitPosition = entity.getStick().getBallAvoidanceVector(kickerPosition.getZ(), - basicDirection);
                    Vector3D secondZTarget = entity.getAvoidanceVector(new Vector3D(ballPosition.getX(), ballPosition.getY(), ballPosition.getZ()), -basicDirection);
                    entity.getSteering().addTarget(orbitPosition);
                    entity.getSteering().addTarget(secondZTarget, TargetMode.RELATIVE, ball);
                } 

            if (!entity.isBallInside()) {
                entity.getFSM().changeState(new WaitPrepareState());
                return;
            }
        }
            

        public void exit(Kicker entity) {
            entity.getSteering().setTargetLevelOff();
            entity.getSteering().setSeekOff();
            entity.getSteering().clearTargets();
        }
    }
}
