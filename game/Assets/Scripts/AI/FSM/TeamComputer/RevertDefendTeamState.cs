/*
 * Team state used while a ball that got behind the first stick heads back toward the goal; on
 * entry, kickers go into waiting defence. Each frame, a ball with zero speed on the team's side
 * leads to PrepareForAttackTeamState. A ball no longer behind the first stick, or with speed below
 * -1, leads to DefendTeamState. For a fastLeft ball, the state predicts the ball's z at a chosen
 * stick's x. It moves the kicker covering that z into DefendState, or only retargets its z if it
 * is already defending.
 */
using Assets.Scripts.AI.FSM.PlayerComputer.DefendStates;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.TeamComputer
{
    public class RevertDefendTeamState : IState<Team>
    {
        #region IState<Team> Members

        void IState<Team>.enter(Team entity)
        {
            entity.changeAllKickersForWaitDefense();
        }

        void IState<Team>.execute(Team entity)
        {
            Ball ball = entity.getPitch().getBall();

            if (entity.isBallOnMySide() && (int)entity.getPitch().getBall().getSpeed() == 0)
            {
                entity.getFSM().changeState(new PrepareForAttackTeamState());
                return;
            }
            if (!entity.isBallBehindFirstStick() || (int)ball.getSpeed() < -1)
            {
                entity.getFSM().changeState(new DefendTeamState());
                return;
            }

            if (ball.getSpeed() == Ball.Speed.fastLeft)
            {
                double stickXPosition;
                // The sign of the speed's integer value picks the stick: positive uses the right
                // stick's x, negative uses the left's, and zero ends the frame.
                if ((int)entity.getPitch().getBall().getSpeed() > 0)
                {
                    stickXPosition = entity.getStickRight().getPosX();
                }
                else if ((int)entity.getPitch().getBall().getSpeed() < 0)
                {
                    stickXPosition = entity.getStickLeft().getPosX();
                }
                else
                {
                    return; //not possible!
                }

                double ballFutureZPosition = entity.ballFutureZPosition(stickXPosition);
                Kicker kicker = entity.getKickerAtZonePos(stickXPosition, ballFutureZPosition);
                // With no kicker at the predicted spot, the frame is skipped after logging.
                if (kicker == null)
                {
                    MyLog.info("ERROR: ktera by asi mela nastat jenom kdyz smeruje mic mimo branu.");
                    return;
                }
                Vector3D target = kicker.getSteering().getTarget();
                // The target is only rewritten when there is none, or when the predicted z falls
                // outside the range tested around the current target z.
                if (target == null || !Interval.isInOpenRange(ballFutureZPosition, target.getZ(), Params.CHANGE_DEFEND_POSITION_RANGE))
                {
                    // Before the kicker enters DefendState, its stick mate is put into
                    // WaitDefendState and its target is set at the kicker's x, the bottom steering
                    // height and the predicted z.
                    if ((kicker.getFSM().getPCurrentState() is DefendState) == false)
                    {
                        Kicker stickMate = kicker.getStickMate();
                        if (stickMate != null)
                        {
                            stickMate.getFSM().changeState(new WaitDefendState());
                        }

                        kicker.getSteering().setTarget(
                            new Vector3D(kicker.getPosition().getX(), kicker.getSteerBottomYVertical(), ballFutureZPosition));
                        kicker.getFSM().changeState(new DefendState());
                    }
                    else
                    {
                        Vector3D oldTarget = kicker.getSteering().getTarget();
                        kicker.getSteering()
                            .setTarget(new Vector3D(oldTarget.getX(), oldTarget.getY(), ballFutureZPosition));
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
