/*
 * Follow-up to SideGetBallState that sets one level-relative target at the ball's avoidance point,
 * with Z set to 40 on the ball's side of zero (-40 below zero, 0 for a ball at zero), and moves on
 * to PassForwardState as soon as the ball is easily reachable or its Z velocity lies strictly
 * between -3 and 3.
 */
using System;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates {
    public class SideGetBallCompletedState :IState<Kicker> {
        public SideGetBallCompletedState() {
        }

        public void enter(Kicker entity) {
            entity.getSteering().setTargetLevelOn();
            entity.getSteering().setSeekOn();
            Ball ball = entity.getBall();
            Vector3D ballPosition = entity.getBallPosition();
            double moveSide = Math.Sign(ballPosition.getZ());
            Vector3D avoidance = entity.getAvoidanceVector(ball.getPosition(), 1);
            entity.getSteering().setTarget(new Vector3D(avoidance.getX(), avoidance.getY(), 40*moveSide), TargetMode.LEVELRELATIVE,ball);
         
        }

        public void execute(Kicker entity) {
            Ball ball = entity.getBall();
            if (entity.isBallEasilyReachable() || Interval.isInOpenInterval(ball.getVelocity().getZ(), -3, 3)) {
                entity.getFSM().changeState(new PassForwardState());
            }
        }

        public void exit(Kicker entity) {
            entity.getSteering().setTargetLevelOff();
            entity.getSteering().setSeekOff();
        }
    }
}
