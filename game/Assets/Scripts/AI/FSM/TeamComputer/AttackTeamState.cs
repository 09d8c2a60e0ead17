/*
 * Team state that puts every kicker into WaitAttackState on entry and then checks each frame
 * whether the attack should be dropped. A ball off the team's side sends the team to
 * DefendTeamState. A ball behind the right stick's zone, or one the kicker in its zone cannot play
 * forward, sends it to PrepareForAttackTeamState. With no kicker at the ball's position the state
 * stays as it is.
 */
using Assets.Scripts.AI.FSM.PlayerComputer.AttackStates;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.TeamComputer
{
    /// <summary>
    ///     State of a team, if the ball is on a team's side and if it seems, that it
    ///     can make a goal. <br />
    /// 
    /// </summary>
    public class AttackTeamState : IState<Team>
    {
        #region IState<Team> Members

        void IState<Team>.enter(Team entity)
        {
            entity.changeAllKickersState(new WaitAttackState());
        }

        void IState<Team>.execute(Team entity)
        {
            Ball ball = entity.getPitch().getBall();
            Vector3D ballPosition = ball.getPosition();

            if (!entity.isBallOnMySide())
            {
                entity.getFSM().changeState(new DefendTeamState());
                return;
            }
            if (entity.getStickRight().isBehindZone(ballPosition.getX()))
            {
                entity.getFSM().changeState(new PrepareForAttackTeamState());
                return;
            }

            Kicker kicker = entity.getKickerAtZonePos(ballPosition.getX(), ballPosition.getZ());
            if (kicker != null)
            {

                Zone.VerticalArea actualZone = kicker.getZone().returnVerticalArea(kicker.getBallPosition().getX());
                if (actualZone != Zone.VerticalArea.none)
                {
                    if (!kicker.isBallBehind())
                    {
                        // The speed enum is compared by its integer value. A ball below 2 that is
                        // outside area three drops the team back to preparation.
                        if ((int)ball.getSpeed() < 2 && actualZone != Zone.VerticalArea.three)
                        {
                            entity.getFSM().changeState(new PrepareForAttackTeamState());
                        }
                    }
                    else
                    {
                        entity.getFSM().changeState(new PrepareForAttackTeamState());
                    }
                }
                else
                {
                    // Outside every vertical area, the attack ends only when the ball is both
                    // behind the kicker and near the side.
                    if (kicker.isBallBehind() && ball.isNearSide())
                    {
                        entity.getFSM().changeState(new PrepareForAttackTeamState());
                        return;
                    }
                }
            }
        }

        void IState<Team>.exit(Team entity)
        {
        }

        #endregion
    }
}
