/*
 * Decision state for a kicker on the left stick that falls back to WaitPrepareState when the ball
 * is not inside, and, while the ball lies in the zone's reachable part, picks PassForwardState for
 * an easily reachable ball or SideGetBallState for a ball inside the Z band checked below,
 * otherwise waiting.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Global;
using Assets.Scripts.Utils;
using Assets.Scripts.Steering;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates {
    public class StickLeftCrossRoadState :IState<Kicker> {
       

        public StickLeftCrossRoadState() {
        }

        public void enter(Kicker entity) {
        }

        public void execute(Kicker entity) {
            if (!(entity.isBallInside())) {
                entity.getFSM().changeState(new WaitPrepareState());
                return;
            }
            Vector3D ballPosition = entity.getBallPosition();
            if (entity.getZone().isInsideReachable(ballPosition.getX(), ballPosition.getZ())) {
                if (entity.isBallEasilyReachable())
 {
                    entity.getFSM().changeState(new PassForwardState());
                } else {
                    double ballPositionZ = entity.getBallPosition().getZ();
                    double bottomEasy = entity.getZone().getBottomEasy();
                    double topEasy = entity.getZone().getTopEasy();

                    // The band reaches 9 beyond each easy limit: bottomEasy 10 and topEasy -10
                    // accept a ball Z strictly between -19 and 19.
                    if ((ballPositionZ < bottomEasy + 9) && (ballPositionZ > topEasy - 9))
 {
                        entity.getFSM().changeState(new SideGetBallState());
                    }
                }
            }
        }

        public void exit(Kicker entity) {
        }
    }
}
