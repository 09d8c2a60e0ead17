/*
 * Plays the ball sideways. enter moves the kicker in Z to a point beyond the ball, measured away
 * from Z zero, then pulls it back in X and drives it onto the ball, all relative to the ball. The
 * kicker registers as the team's collision callback receiver; execute returns to WaitAttackState
 * once isBallInside turns false or the pitch reports this kicker's id as the collision object, and
 * exit unregisters it and clears the steering queue.
 */
using System;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.AttackStates {
    public class SidePassState :IState<Kicker> {
        public SidePassState() {
        }

        public void enter(Kicker entity) {
            // Clears any earlier collision record first, so a stale entry holding this kicker's id
            // cannot end the state on its first execute.
            entity.getTeam().getPitch().nullCollisionObject();
            entity.requestControll();
            entity.getTeam().setPCollisionCallbackReceiver(entity);
            Vector3D managerPosition = entity.getPosition();
            Vector3D ballPosition = entity.getBallPosition();
            Ball ball = entity.getBall();
            double radius = ball.getProperties()[0];
            entity.getSteering().setTargetLevelOn();
            entity.getSteering().setSeekOn();
            double middleDistance = 1;
            Vector3D bestZPosition = entity.getAvoidanceVector(new Vector3D(ballPosition.getX(), ballPosition.getY(), managerPosition.getZ()), middleDistance);
            // True when the kicker lies farther from Z zero than the ball, on the same side:
            // kicker Z 10 and ball Z 5 give sign 1 on both sides, while kicker Z 10 and ball Z 15
            // give -1 against 1.
            bool isOnOtherSide = Math.Sign(managerPosition.getZ() - ballPosition.getZ()) == Math.Sign(managerPosition.getZ());
            double moveZ = ballPosition.getZ();
            // moveZ is the ball's Z pushed away from zero by two radii plus 4; ball Z -5 with
            // radius 2 gives -13, and a ball at exactly 0 is pushed to the positive side.
            double safetyDistance = 2 * radius + 4;
            if (moveZ < 0) {
                moveZ -= safetyDistance;
            } else {
                moveZ += safetyDistance;
            }
            // When the range check passes, the kicker steps straight out to moveZ. Otherwise it
            // first goes to bestZPosition and then out, and if it is already on the far side it
            // skips both of those steps.
            if (Interval.isInOpenRange(managerPosition.getZ(), ballPosition.getZ(), 2 * radius)) {
                entity.getSteering().addTarget(new Vector3D(managerPosition.getX(), managerPosition.getY(), moveZ), TargetMode.RELATIVE, ball);
            } else {
                if (!isOnOtherSide) {
                    entity.getSteering().addTarget(bestZPosition, TargetMode.LEVELRELATIVE, ball);
                    entity.getSteering().addTarget(new Vector3D(bestZPosition.getX(), bestZPosition.getY(), moveZ), TargetMode.RELATIVE, ball);
                }
            }
            double offset = entity.getSkill().getSidePassOffset();
            // Queued in every case: pull back in X by four times the skill's side-pass offset at
            // moveZ, then head for the ball position read at entry.
            entity.getSteering().addTarget(new Vector3D(bestZPosition.getX() - 4 * offset, bestZPosition.getY(), moveZ), TargetMode.RELATIVE, ball);
            entity.getSteering().addTarget(new Vector3D(ballPosition.getX(), ballPosition.getY(), ballPosition.getZ()), TargetMode.RELATIVE, ball);
            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getSidePassShift(), entity.getSkill().getSidePassRotate()));
        }

        public void execute(Kicker entity) {
            if (!entity.isBallInside()) {
                entity.getFSM().changeState(new WaitAttackState());
            }
            if (entity.getTeam().getPitch().getCollisionObject() == entity.getStrId()) {
                entity.getFSM().changeState(new WaitAttackState());
                return;
            }
        }

        public void exit(Kicker entity) {
            entity.getTeam().setPCollisionCallbackReceiver(null);
            entity.getSteering().setTargetLevelOff();
            entity.getSteering().setSeekOff();
            entity.getSteering().clearTargets();
        }
    }
}
