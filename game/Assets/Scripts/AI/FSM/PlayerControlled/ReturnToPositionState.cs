/*
 * Player-controlled kicker state that turns steering hold on when entered and off when left. It
 * does nothing per frame.
 */
using Assets.Scripts.Model;

namespace Assets.Scripts.AI.FSM.PlayerControlled
{
    public class ReturnToPositionState : IState<Kicker>
    {
        #region IState<Kicker> Members

        void IState<Kicker>.enter(Kicker entity)
        {
            entity.getSteering().setHoldOn();
        }

        void IState<Kicker>.execute(Kicker entity)
        {
        }

        void IState<Kicker>.exit(Kicker entity)
        {
            entity.getSteering().setHoldOff();
        }

        #endregion
    }
}
