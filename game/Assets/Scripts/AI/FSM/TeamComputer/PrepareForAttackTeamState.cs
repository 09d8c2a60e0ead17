using Assets.Scripts.AI.FSM.PlayerComputer;
using Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates;
using Assets.Scripts.Global;
using Assets.Scripts.Model;

namespace Assets.Scripts.AI.FSM.TeamComputer
{
    /// <summary>
    ///     When it seems, that the ball is going to be soon on a team's side and it
    ///     can attack - waits in this state. <br />
    /// 
    /// </summary>
    public class PrepareForAttackTeamState : IState<Team>
    {
        #region IState<Team> Members

        void IState<Team>.enter(Team entity)
        {
            entity.changeAllKickersState(new WaitPrepareState());
        }

        void IState<Team>.execute(Team entity)
        {
            Vector3D ballPosition = entity.getPitch().getBall().getPosition();
            Kicker kicker = entity.getKickerAtZonePos(ballPosition.getX(), ballPosition.getZ());
            Zone.VerticalArea actualZone = Zone.VerticalArea.none;
            if (kicker != null)
            {
                actualZone = kicker.getZone().returnVerticalArea(kicker.getBallPosition().getX());
            }
            // While the ball moves, the team drops back to defence if no kicker zone holds the
            // ball, or if the ball is in area three in front of the right stick.
            if ((int)entity.getPitch().getBall().getSpeed() != 0)
            {
                if (actualZone == Zone.VerticalArea.none || (actualZone == Zone.VerticalArea.three && ballPosition.getX() < entity
                                                                                                         .getStickRight()
                                                                                                         .getPosX()))
                {
                    entity.getFSM().changeState(new DefendTeamState());
                    return;
                }
            }
            if (actualZone != Zone.VerticalArea.none)
            {
                /*
				 * special case, when a team has the ball on it's side near the
				 * players zone and the ball is close to the stick y axis
				 */
                bool specialBallPositionType = false;
                // Ball behind the kicker and near the side: attacking is not triggered from here.
                if (kicker.isBallBehind() && entity.getPitch().getBall().isNearSide())
                {
                    specialBallPositionType = true;
                }
                // Attack starts only from the right stick, outside area two, and in area three
                // only when the ball is not behind that stick.
                if (actualZone != Zone.VerticalArea.two && kicker.getStick().Equals(entity.getStickRight()) && !specialBallPositionType)
                {
                    if (actualZone != Zone.VerticalArea.three || !entity.getStickRight().isBehind(ballPosition.getX()))
                    {
                        entity.getFSM().changeState(new AttackTeamState());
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
