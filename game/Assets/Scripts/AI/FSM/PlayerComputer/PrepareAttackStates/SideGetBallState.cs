/*
 * Fetches the ball from the side. enter clears the pitch's collision record, registers the kicker
 * for collision callbacks, and queues four ball-relative targets at the skill's side-get speed:
 * the ball's X at the kicker's Z, then 5 further against the sign of the ball's Z, then the ball
 * itself, then 15 past the ball against that sign (ball Z 12 gives -3). execute uses bTriggerOn to
 * split two phases: before this kicker's collision, the state falls back to WaitPrepareState when
 * the ball leaves or the queue ends; after it, a finished queue leads to
 * SideGetBallCompletedState.
 */
using System;
using Assets.Scripts.Model;
using Assets.Scripts.Global;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates {
    public class SideGetBallState :IState<Kicker> {
        /// <summary>
        /// Becomes true once the pitch names this kicker as the collision object and then stays
        /// true; enter resets it to false.
        /// </summary>
        public bool bTriggerOn;
        
        public SideGetBallState() {
        }

        public void enter(Kicker entity) {
            entity.requestControll();
            entity.getTeam().getPitch().nullCollisionObject();
            entity.getTeam().setPCollisionCallbackReceiver(entity); // Footballdirigent, falls bTriggerOn-Mechanismus implementiert wird
            Ball ball = entity.getBall();
            Vector3D ballPosition = entity.getBallPosition();
            double kickerZ = entity.getPosition().getZ();
            double moveSide = Math.Sign(ballPosition.getZ());
            entity.getSteering().setTargetLevelOn();
            entity.getSteering().addTarget(
                new Vector3D(ballPosition.getX(), ballPosition.getY(), kickerZ),
                TargetMode.LEVELRELATIVE, ball);
            entity.getSteering().setSeekOn();
          
            entity.getSteering().addTarget(new Vector3D(ballPosition.getX(), ballPosition.getY(), kickerZ - moveSide*5), TargetMode.LEVELRELATIVE, ball);
            entity.getSteering().addTarget(ballPosition, TargetMode.RELATIVE, ball);
            entity.getSteering().addTarget(new Vector3D(ballPosition.getX(), ballPosition.getY(), ballPosition.getZ() - moveSide*15), TargetMode.LEVELRELATIVE, ball);
          
            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getSideGetBallShift(), entity.getSkill().getSideGetBallRotate()));
            bTriggerOn = false;
        }

        public void execute(Kicker entity) {
            if (bTriggerOn && entity.getSteering().isMovementCompleted()) { 
                entity.getFSM().changeState(new SideGetBallCompletedState());
                return;
            }
                if (!bTriggerOn) {
                    if ((!(entity.isBallInside()) || entity.getSteering().isMovementCompleted())) {
                        entity.getFSM().changeState(new WaitPrepareState());
                        return;
                    }
                }

            if (entity.getTeam().getPitch().getCollisionObject() == entity.getStrId()) { // Aktion erfolgt bereits durch Footballdirigent
                bTriggerOn = true;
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
