/*
 * Dispatches on entry to the stick-specific crossroad, StickLeftCrossRoadState for a kicker on the
 * team's left stick and StickRightCrossRoadState for any other kicker, so execute and exit have
 * nothing to do.
 */
using System;
using Assets.Scripts.Model;
using Assets.Scripts.Global;
using Assets.Scripts.Utils;
using Assets.Scripts.Steering;


namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates {
    public class CrossRoadState :IState<Kicker> {
        

        public CrossRoadState() {
        }

        public void enter(Kicker entity) {
            if (entity.getStick().Equals(entity.getTeam().getStickLeft())) {
                entity.getFSM().changeState(new StickLeftCrossRoadState());
            } else { // perfekter Stab rechts
                entity.getFSM().changeState(new StickRightCrossRoadState());
            }
        }

        public void execute(Kicker entity) {
        }

        public void exit(Kicker entity) {
        }
    }
}
