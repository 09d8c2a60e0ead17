/*
 * Decision state for any kicker not on the left stick. After falling back to WaitPrepareState when
 * the ball is not inside, it reads which vertical area of the zone holds the ball's X. Area one
 * passes backwards only for a ball that is behind and near the side, area two always clamps, and
 * area three passes backwards when the ball is behind the stick and its X velocity lies strictly
 * between -3 and 3; any other area is logged and nothing changes.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates {
    public class StickRightCrossRoadState :IState<Kicker> {
        public StickRightCrossRoadState() {
        }

        public void enter(Kicker entity) {
        }

        public void execute(Kicker entity) {
            if (!(entity.isBallInside())) {
                entity.getFSM().changeState(new WaitPrepareState());
                return;
            }
            Vector3D ballPosition = entity.getBallPosition();
            Zone.VerticalArea ballVerticalArea = entity.getZone().returnVerticalArea(ballPosition.getX());

            switch (ballVerticalArea) {
                case Zone.VerticalArea.one:
                    if (entity.isBallBehind() && entity.getBall().isNearSide())
 {
                        entity.getFSM().changeState(new PassBackwardsState());
                    }
                    break;
                case Zone.VerticalArea.two:
                    entity.getFSM().changeState(new ClampBallState());
                    break;
                case Zone.VerticalArea.three:
                    if (entity.getStick().isBehind(ballPosition.getX()) && Interval.isInOpenInterval(entity.getBall().getVelocity().getX(), -3, 3))
 {
                        entity.getFSM().changeState(new PassBackwardsState());
                    }
                    break;
                default:
                    MyLog.info("ERROR - no zone exists");
                    break;
            }
        }

        public void exit(Kicker entity) {
        }
    }
}
