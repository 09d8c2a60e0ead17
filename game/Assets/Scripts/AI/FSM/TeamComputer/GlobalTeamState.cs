/*
 * Team state whose enter, execute and exit are all empty, so using it adds no behaviour.
 */
using Assets.Scripts.Model;

namespace Assets.Scripts.AI.FSM.TeamComputer
{
    public class GlobalTeamState : IState<Team>
    {
        #region IState<Team> Members

        void IState<Team>.enter(Team entity)
        {
        }

        void IState<Team>.execute(Team entity)
        {
        }

        void IState<Team>.exit(Team entity)
        {
        }

        #endregion
    }
}
