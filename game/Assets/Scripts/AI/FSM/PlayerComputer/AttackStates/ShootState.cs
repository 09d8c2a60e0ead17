/*
 * Drives a kicker through a shot at the ball. enter queues steering targets relative to the ball:
 * an optional sidestep off the ball's Z line, an approach, a small backswing and a quarter-turn
 * swing, then turns on shoot-level seeking at the skill's shoot speed. execute only waits for that
 * queue to complete before handing back to WaitAttackState, and exit switches both modes off and
 * clears the queue so the next state starts empty.
 */
using System;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.AttackStates {
    public class ShootState :IState<Kicker> {
        public ShootState() {
        }

        public void enter(Kicker entity) {
            entity.requestControll();
            Vector3D ballPosition = entity.getBallPosition();
            Vector3D position = entity.getPosition();
            Ball ball = entity.getBall();
            double ballRadius = ball.getProperties()[0];
            double shootPositionZ = position.getZ();
            double multiplicator, offset;

            // The sidestep is queued only when the range check on the kicker's Z against twice the
            // ball radius passes and the kicker sits at larger X than the ball; otherwise the
            // approach starts from the kicker's current Z.
            if ((Interval.isInOpenRange(position.getZ(), ballPosition.getZ(), 2 * ballRadius)) && (position.getX() > ballPosition.getX())) {
                if (entity.getZone().isInUpperHalf(ballPosition.getZ()))
 {
                    multiplicator = 1;
                } else {
                    multiplicator = -1;
                }
                // Shifts the kicker toward the upper or lower side depending on the zone half that
                // holds the ball, not on which side the kicker is on; radius 2 and a Z gap of 1
                // give an offset of ±(6 − 1) = ±5.
                offset = multiplicator * (3 * ballRadius - Math.Abs(position.getZ() - ballPosition.getZ()));
                shootPositionZ += offset;
                entity.getSteering().addTarget(new Vector3D(position.getX(), position.getY(), shootPositionZ), TargetMode.RELATIVE, ball);
            }

            double shootX = entity.getShootPosition();
            Vector3D shootTarget = entity.getAvoidanceVector(new Vector3D(ballPosition.getX(), ballPosition.getY(), shootPositionZ), 1);
            entity.getSteering().addTarget(shootTarget, TargetMode.LEVELRELATIVE, ball);

            // A turn back by pi/16 before the swing, kept at the shoot X in Z.
            Vector3D firstOrbitTarget = entity.getFuturePositionAfterRotation(new Vector3D(shootTarget.getX(), shootTarget.getY(), shootX), -Math.PI / 16);
            entity.getSteering().addTarget(firstOrbitTarget, TargetMode.RELATIVE,ball);

            // The swing end point is the approach target turned by pi/2, with its Z replaced by
            // shootX and tracked in Z relative to the ball.
            Vector3D lastOrbitTarget = entity.getFuturePositionAfterRotation(shootTarget, Math.PI / 2);
            entity.getSteering().addTarget(new Vector3D(lastOrbitTarget.getX(), lastOrbitTarget.getY(), shootX), TargetMode.ZRELATIVE,ball);

            entity.getSteering().setShootLevelOn();
            entity.getSteering().setSeekOn();
            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getShootShift(), entity.getSkill().getShootRotate()));
        }

        public void execute(Kicker entity) {
            if (entity.getSteering().isMovementCompleted())
            {
                entity.getFSM().changeState(new WaitAttackState());
            }
        }

        public void exit(Kicker entity) {
            entity.getSteering().setShootLevelOff();
            entity.getSteering().setSeekOff();
            entity.getSteering().clearTargets();
        }
    }
}
