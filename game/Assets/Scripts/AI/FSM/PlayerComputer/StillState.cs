namespace Assets.Scripts.AI.FSM.PlayerComputer
{
    /// <summary>
    ///     The kicker is not doing nothing, just handed over the control to the player. <br />
    /// 
    /// </summary>
    public class StillState : IState<Model.Kicker>
    {
        #region IState<Kicker> Members

        /// <summary>
        /// Holds no behaviour while the player controls the kicker. All three methods are left
        /// empty on purpose.
        /// </summary>
        void IState<Model.Kicker>.enter(Model.Kicker entity)
        {
        }

        void IState<Model.Kicker>.execute(Model.Kicker entity)
        {
        }

        void IState<Model.Kicker>.exit(Model.Kicker entity)
        {
        }

        #endregion
    }
}
