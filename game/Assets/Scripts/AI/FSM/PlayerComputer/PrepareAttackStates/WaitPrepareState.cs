namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates
{
    /// <summary>
    ///     Waits, while it is preparing for attack as a team. This one is
    ///     dominating. <br />
    /// 
    /// </summary>
    public class WaitPrepareState : IState<Model.Kicker>
    {
        #region IState<Kicker> Members

        /// <summary>
        /// Does nothing on entry or exit. It only polls until the ball enters this kicker's zone,
        /// then hands over to CrossRoadState.
        /// </summary>
        void IState<Model.Kicker>.enter(Model.Kicker entity)
        {
        }

        void IState<Model.Kicker>.execute(Model.Kicker entity)
        {
            if (entity.isBallInside())
            {
                entity.getFSM().changeState(new CrossRoadState());
            }
        }

        void IState<Model.Kicker>.exit(Model.Kicker entity)
        {
        }

        #endregion
    }
}
