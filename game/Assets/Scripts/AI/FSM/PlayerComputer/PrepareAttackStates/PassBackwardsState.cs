/*
 * Plays the ball backwards toward the team's goalkeeper. enter queues an optional sidestep, a
 * decoy approach with avoidance side -1, a slide onto the ball's Z and three rotation-based
 * targets held at the ball's Z, with shoot level and seek on at the skill's pass-backwards speed,
 * and it alerts the goalkeeper when the ball's Z is well inside the goalkeeper's reach. execute
 * returns to WaitPrepareState once the ball leaves the area, the queue completes, or the ball's X
 * passes the pivot's X.
 */
using System;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates {
    public class PassBackwardsState :IState<Kicker> {
        public PassBackwardsState() {
        }

        public void enter(Kicker entity) {
            Vector3D ballPosition = entity.getBallPosition();
            Vector3D kickerPosition = entity.getPosition();
            Ball ball = entity.getBall();
            double ballRadius = ball.getProperties()[0];
            entity.requestControll();
            double firstStepPosition = kickerPosition.getZ();
            double offsetUntilRadius;

            if (Interval.isInOpenRange(kickerPosition.getZ(), ballPosition.getZ(), 2 * ballRadius))
 {
                // This is the same sidestep as in the clamp. It moves to exactly two radii off the
                // ball's Z on the kicker's current side, and no shift is made when the Z values
                // are equal.
                offsetUntilRadius = Math.Sign(kickerPosition.getZ() - ballPosition.getZ()) * (2 * ballRadius - Math.Abs(kickerPosition.getZ() - ballPosition.getZ()));
                firstStepPosition += offsetUntilRadius;
                entity.getSteering().addTarget(new Vector3D(kickerPosition.getX(), kickerPosition.getY(), firstStepPosition));
            }

            Vector3D decoy = entity.getAvoidanceVector(new Vector3D(ballPosition.getX(), ballPosition.getY(), firstStepPosition), -1);
            entity.getSteering().addTarget(decoy, TargetMode.LEVELRELATIVE, ball);
            entity.getSteering().addTarget(new Vector3D(decoy.getX(), decoy.getY(), ballPosition.getZ()), TargetMode.RELATIVE, ball);

            double offsetAngle = Math.PI / 3;
            // Starting from the decoy, the targets turn forward by pi/8, then back by pi/3, then
            // forward by pi/3 from that second point, each forced to the ball's Z; the last of
            // these is the pass point.
            Vector3D firstTarget = entity.getFuturePositionAfterRotation(decoy, Math.PI / 8);
            Vector3D secondTarget = entity.getFuturePositionAfterRotation(decoy, -offsetAngle);
            entity.getSteering().addTarget(new Vector3D(firstTarget.getX(), firstTarget.getY(), ballPosition.getZ()), TargetMode.RELATIVE,ball);
            entity.getSteering().addTarget(new Vector3D(secondTarget.getX(), secondTarget.getY(), ballPosition.getZ()), TargetMode.RELATIVE,ball);
            Vector3D passPointTarget = entity.getFuturePositionAfterRotation(secondTarget, offsetAngle);
            entity.getSteering().addTarget(new Vector3D(passPointTarget.getX(), passPointTarget.getY(), ballPosition.getZ()), TargetMode.RELATIVE,ball);

            entity.getSteering().setShootLevelOn();
            entity.getSteering().setSeekOn();

       
            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getPassBackwardsShift(), entity.getSkill().getPassBackwardsRotate()));

            Kicker passReceiver = entity.getTeam().getPGoalKeeper();
            double receiverReachMargin = 4;
            // Margin of 4 on each side: with constraints 0 and 30, the goalkeeper is put into
            // WaitForPassState only for a ball Z strictly between 4 and 26.
            if (Interval.isInOpenInterval(ballPosition.getZ(), passReceiver.getBottomConstraint() + receiverReachMargin, passReceiver.getUpperConstraint() - receiverReachMargin))
 {
                passReceiver.getFSM().changeState(new WaitForPassState()); // sichert ab, dass der Pass auch irgendwo gelandet hat, nB kommt ohne isticker+Targets npe, also brauch vorher
            }
        }

        public void execute(Kicker entity) {
            if (!(entity.isBallInside()) || (entity.getSteering().isMovementCompleted() ||  (entity.getBallPosition().getX() > entity.getPivotPosition().getX())))
 {
                entity.getFSM().changeState(new WaitPrepareState());
            }
        }

        public void exit(Kicker entity) {
            entity.getSteering().setShootLevelOff();
            entity.getSteering().setSeekOff();
            entity.getSteering().clearTargets();
        }
    }
}
