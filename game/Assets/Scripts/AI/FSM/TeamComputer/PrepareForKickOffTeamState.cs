/*
 * Team state that moves the team into kick-off positions in two steps. Entry shows the reset text
 * for the stored ball event and marks all kickers prepared. It also sends the kicker on the left
 * stick at the fixed goalkeeper z back to base and hides the ball. Each frame, once that kicker is
 * in ReadyToGoState, the kicker on the right stick at the ball start z is sent to base as well.
 * When both are ready the team moves to ReadyToGoTeamState, and exit shows the prepare text for
 * the same event.
 */
using Assets.Scripts.AI.FSM.PlayerComputer;
using Assets.Scripts.Global;
using Assets.Scripts.Model;

namespace Assets.Scripts.AI.FSM.TeamComputer
{
    /// <summary>
    ///     Just before beginning of play. <br />
    /// 
    /// </summary>
    public class PrepareForKickOffTeamState : IState<Team>
    {
        private static readonly double zGoalKeeperPos = -15;

        /// <summary>
        /// Kept from construction so that enter and exit show texts for the same event.
        /// </summary>
        private readonly Ball.Event ballEvent;

        #region constructor

        /// <summary>
        ///     Creates a {@code PrepareForKickOffTeamState} with a {@code EventType}
        ///     i.e. the reason, why the kickOff()/goal, etc.. <br />
        /// 
        /// </summary>
        /// <param name="prepareType">of kickOff/goal, etc.</param>
        public PrepareForKickOffTeamState(Ball.Event prepareType)
        {
            ballEvent = prepareType;
        }

        #endregion

        #region IState<Team> Members

        void IState<Team>.enter(Team entity)
        {
            entity.getPitch().getInfoBoard().showTextResetBall(ballEvent);
            entity.setAllKickersPreparedForKickOff();
            Stick goalKeeper = entity.getStickLeft();
            Kicker kicker = entity.getKickerAtZonePos(goalKeeper.getPosX(), zGoalKeeperPos);
            // The target is set after changeState, so the old state's exit, which may clear
            // targets as StopBallState's does, runs first and cannot wipe it.
            kicker.getFSM().changeState(new ReturnToBasePositionState());
            kicker.getSteering().setTarget(
                new Vector3D(goalKeeper.getPosX(), kicker.getSteerBottomYVertical(), zGoalKeeperPos));

            WorldObjects.getInstance().BallHide();
        }

        void IState<Team>.execute(Team entity)
        {
            // Both lookups are used without a null check, so a kicker must sit at each position.
            Kicker mainKicker = (entity.getKickerAtZonePos(entity.getStickLeft().getPosX(), zGoalKeeperPos));
            Kicker secondaryKicker =
                (entity.getKickerAtZonePos(entity.getStickRight().getPosX(), Params.BALL_START_POSITION));
            /*
			 * If the stick of the main kicker is ready and the secondary's not
			 * - let's set some target for him.
			 */
            if (mainKicker.getFSM().getPCurrentState() is ReadyToGoState
                && (secondaryKicker.getFSM().getPCurrentState() is ReturnToBasePositionState) == false
                && (secondaryKicker.getFSM().getPCurrentState() is ReadyToGoState) == false)
            {
                // The state checks above keep the secondary kicker from being restarted every
                // frame while it returns or waits.
                secondaryKicker.getFSM().changeState(new ReturnToBasePositionState());
                secondaryKicker.getSteering().setTarget(
                    new Vector3D(entity.getStickRight().getPosX(), secondaryKicker.getSteerBottomYVertical(),
                        Params.BALL_START_POSITION));
            }

            if (secondaryKicker.getFSM().getPCurrentState() is ReadyToGoState
                && mainKicker.getFSM().getPCurrentState() is ReadyToGoState)
            {
                entity.getFSM().changeState(new ReadyToGoTeamState());
            }
        }

        void IState<Team>.exit(Team entity)
        {
            entity.getPitch().getInfoBoard().showTextPrepareModel(ballEvent);
        }

        #endregion
    }
}
