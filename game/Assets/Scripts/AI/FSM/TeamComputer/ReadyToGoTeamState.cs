/*
 * Team state that marks all kickers prepared on entry and then idles until another state replaces
 * it. Leaving it returns the scoreboard to play, shows the opponents text, clears the goal-scored
 * flag and nulls the collision object.
 */
using Assets.Scripts.Model;

namespace Assets.Scripts.AI.FSM.TeamComputer
{
    public class ReadyToGoTeamState : IState<Team>
    {
        #region IState<Team> Members

        void IState<Team>.enter(Team entity)
        {
            entity.setAllKickersPreparedForKickOff();
        }

        void IState<Team>.execute(Team entity)
        {
        }

        void IState<Team>.exit(Team entity)
        {
            entity.getPitch().getScoreBoard().backToPlay();
            entity.getPitch().getInfoBoard().showTextOpponents();
            entity.getPitch().setGoalScored(false);
            entity.getPitch().nullCollisionObject();
        }

        #endregion
    }
}
