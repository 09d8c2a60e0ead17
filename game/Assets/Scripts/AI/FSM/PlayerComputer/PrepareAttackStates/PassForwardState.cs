/*
 * Runs one forward pass as a queued steering path. On entry it adds an optional Z sidestep toward
 * the centre line, a lined-up avoidance point, a move to the ball's Z and a final point after a
 * pi/4 rotation. Each frame, execute leaves for SideGetBallState, WaitPrepareState or
 * StuckedUnderState. Exit turns seek and level targeting off and clears the queue.
 */
using System;
using Assets.Scripts.Model;
using Assets.Scripts.Global;
using Assets.Scripts.Utils;
using Assets.Scripts.Steering;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates {
    /// <summary>
    /// Forward pass: step clear if the ball is behind and overlapping, line up, then rotate pi/4
    /// through the ball.
    /// </summary>
    public class PassForwardState :IState<Kicker> {
        
        public PassForwardState() {
        }

        public void enter(Kicker entity) {
            entity.requestControll();
            entity.getSteering().setSeekOn();
            entity.getSteering().setTargetLevelOn();
            Ball ball = entity.getTeam().getPitch().getBall();
            Vector3D ballPosition = entity.getBallPosition();
            Vector3D kickerPosition = entity.getPosition();
            double ballRadius = entity.getTeam().getPitch().getBall().getProperties()[0];
            TargetMode targetMode = TargetMode.LEVELRELATIVE;
            // Without a sidestep this stays the figure's own Z, so the avoidance point keeps the
            // current Z.
            double firstStepPosition = kickerPosition.getZ();

            if ((ballPosition.getX() < kickerPosition.getX()) && (Interval.isInOpenRange(kickerPosition.getZ(), ballPosition.getZ(), 2 * ballRadius)))
 {
                // Moves toward the centre line. E.g. radius 2, figure Z 5, ball Z 4: offset -(4 +
                // 1) = -5, so Z 0.
                double offsetUntilRadius = -Math.Sign(kickerPosition.getZ()) * (2 * ballRadius + Math.Sign(kickerPosition.getZ()) * (kickerPosition.getZ() - ballPosition.getZ()));
                firstStepPosition = kickerPosition.getZ() + offsetUntilRadius;
                entity.getSteering().addTarget(new Vector3D(kickerPosition.getX(), kickerPosition.getY(), firstStepPosition), TargetMode.ZRELATIVE, ball);
                // After the sidestep the following targets follow the ball fully rather than by
                // level.
                targetMode = TargetMode.RELATIVE;
            }

            // Direction argument 1 matches ShootState's line-up; PassBackwardsState uses -1 to
            // line up on the other side.
            Vector3D decoy = entity.getAvoidanceVector(new Vector3D(ballPosition.getX(), ballPosition.getY(), firstStepPosition), 1);
            entity.getSteering().addTarget(decoy, targetMode, ball);
            // Reaching the ball's Z before rotating makes the swing pass through the ball rather
            // than beside it.
            entity.getSteering().addTarget(new Vector3D(decoy.getX(), decoy.getY(), ballPosition.getZ()), TargetMode.RELATIVE, ball);
            // Unlike the other passes, no base vector is given here, so the pass point comes from
            // the one-argument overload rather than from decoy.
            Vector3D passPointTarget = entity.getFuturePositionAfterRotation(Math.PI / 4);
            entity.getSteering().addTarget(new Vector3D(passPointTarget.getX(), passPointTarget.getY(), ballPosition.getZ()), TargetMode.RELATIVE, ball);
            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getPassForwardShift(), entity.getSkill().getPassForwardRotate()));
        }

        public void execute(Kicker entity) {
            // Order matters: a hard-to-reach ball goes to side pulling before the done or behind
            // checks.
            if (entity.isBallHardlyReachable()) {
                entity.getFSM().changeState(new SideGetBallState());
                return;
            }
            // A lost ball or a finished path ends the pass here, before the behind check, so a
            // completed pass is not taken as being stuck.
            if ((!(entity.isBallInside()) || entity.getSteering().isMovementCompleted())) {
                    entity.getFSM().changeState(new WaitPrepareState());
                    return;
                }
            if (entity.isBallBehind()) {
                entity.getFSM().changeState(new StuckedUnderState());
                return;
            }
        }

        /// <summary>
        /// Clearing drops unreached points, for example when leaving early for SideGetBallState.
        /// </summary>
        public void exit(Kicker entity) {
            entity.getSteering().setSeekOff();
            entity.getSteering().setTargetLevelOff();
            entity.getSteering().clearTargets();
            
        }
    }
}
