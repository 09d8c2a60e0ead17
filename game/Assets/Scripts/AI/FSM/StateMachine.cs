using Assets.Scripts.Global;

namespace Assets.Scripts.AI.FSM
{
    /// <summary>
    ///     State machine with one state available at once. This machine contains a
    ///     link of owner of which's state it is. <br />
    /// 
    /// </summary>
    public class StateMachine<E>
    {
        #region fields/accessors

        /**
		 * Owner of the current state.
		 */
        private readonly E pOwner;

        /**
		 * Current agents state.
		 */
        private IState<E> pCurrentState;

        /**
		 * Previous agents state.
		 */
        private IState<E> pPreviousState;

        /**
		 * Global state, executed after the current one.
		 */
        private IState<E> pGlobalState;

        #endregion

        #region constructors

        /// <summary>
        ///     Construct the actual state machine with given owner. <br />
        /// 
        /// </summary>
        /// <param name="pOwner">owner, for which is this state machine</param>
        public StateMachine(E pOwner)
        {
            this.pOwner = pOwner;
        }

        #endregion

        #region machine functions

        /// <summary>
        ///     Updates the actual state of the machine owner. <br />
        /// 
        /// </summary>
        public void update()
        {
            // The current state runs before the global state. Either one may be null and is then
            // skipped.
            if (pCurrentState != null)
            {
                pCurrentState.execute(pOwner);
            }
            if (pGlobalState != null)
            {
                pGlobalState.execute(pOwner);
            }
        }

        /// <summary>
        ///     Changes to a different state. Before changing a current state is
        ///     finished - exit function is invoked on the current state machine. <br />
        /// 
        /// </summary>
        /// <param name="pNewState">state to which is the machine changed</param>
        public void changeState(IState<E> pNewState)
        {
            // pNewState must not be null, because enter is called on it unconditionally. Exit of
            // the old state always runs before enter of the new one.
            MyLog.debug(pNewState + string.Empty);
            pPreviousState = pCurrentState;
            if (pCurrentState != null)
            {
                pCurrentState.exit(pOwner);
            }
            pCurrentState = pNewState;
            pCurrentState.enter(pOwner);
        }

        /// <summary>
        ///     Changes back to the previous state of the machine. Actually recalls the {@link #changeState(IState)} with pPreviousState as an argument. <br />
        /// 
        /// </summary>
        public void revertToPreviousState()
        {
            // After a revert, the previous state becomes the state just left, so two reverts in a
            // row toggle between two states. If no previous state exists, the argument is null and
            // changeState fails on enter.
            changeState(pPreviousState);
        }

        #endregion

        #region accessors

        public IState<E> getPCurrentState()
        {
            return pCurrentState;
        }

        /// <summary>
        /// These setters replace states without calling exit or enter.
        /// </summary>
        public void setPCurrentState(IState<E> currentState)
        {
            pCurrentState = currentState;
        }

        public IState<E> getPPreviousState()
        {
            return pPreviousState;
        }

        public void setPPreviousState(IState<E> previousState)
        {
            pPreviousState = previousState;
        }

        public IState<E> getPGlobalState()
        {
            return pGlobalState;
        }

        public void setPGlobalState(IState<E> globalState)
        {
            pGlobalState = globalState;
        }

        #endregion
    }
}
