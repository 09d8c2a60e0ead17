/*
 * Idle attack state that dispatches once the ball is inside the kicker's area, to ShootState when
 * the ball is not behind and to SidePassState when it is; while the ball stays outside nothing
 * happens.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.AttackStates {
    public class WaitAttackState :IState<Kicker> {
        public WaitAttackState() {
        }

        public void enter(Kicker entity) {
        }

        public void execute(Kicker entity) {
            if (entity.isBallInside()) {
                if (!entity.isBallBehind()) {
                    entity.getFSM().changeState(new ShootState());
                } else {
                    entity.getFSM().changeState(new SidePassState());
                }

            
            }
        }

        public void exit(Kicker entity) {
        }
    }
}
