using Assets.Scripts.Model;

namespace Assets.Scripts.AI.FSM.PlayerComputer
{
    /// <summary>
    ///     A waiting state. The kicker waits for a game event: a kickOff(), a goal, etc. <br />
    /// 
    /// </summary>
    public class ReadyToGoState : IState<Kicker>
    {
        #region IState<Kicker> Members

        /// <summary>
        /// Idle state with no behaviour. Team states change the kicker out of it, and kick-off
        /// preparation checks for it to know a kicker is in position.
        /// </summary>
        void IState<Kicker>.enter(Kicker entity)
        {
        }

        void IState<Kicker>.execute(Kicker entity)
        {
        }

        void IState<Kicker>.exit(Kicker entity)
        {
        }

        #endregion
    }
}
