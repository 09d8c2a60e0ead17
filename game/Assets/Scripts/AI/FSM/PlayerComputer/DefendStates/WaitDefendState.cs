/*
 * Idle defence state that, once the ball is in sight, switches the kicker to FollowBallState and
 * also calls findSupport unless the team reports the ball behind its first stick.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.DefendStates {
    public class WaitDefendState :IState<Kicker> {
        public WaitDefendState() {
        }

        public void enter(Kicker entity) {
        }

        public void execute(Kicker entity) {
            if (entity.isBallInSight()) {
                entity.getFSM().changeState(new FollowBallState());
                if (!entity.getTeam().isBallBehindFirstStick())
 {
                    entity.findSupport();
                    
                }
            }
        }

        public void exit(Kicker entity) {
        }
    }
}
