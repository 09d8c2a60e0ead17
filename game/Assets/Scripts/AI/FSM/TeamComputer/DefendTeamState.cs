/*
 * Team state that puts kickers into waiting defence on entry and each frame moves one kicker to
 * block a ball heading at the goal. A ball with zero speed on the team's side leads to
 * PrepareForAttackTeamState. A moving ball behind the first stick leads to RevertDefendTeamState.
 * For a fastRight ball, the state predicts the ball's z at a stick's x and sends the kicker
 * covering that z into DefendState. For any other speed it may set the supporting kicker to follow
 * the ball. Each frame that does not return early ends with determineBestSupportingPosition.
 */
using Assets.Scripts.AI.FSM.PlayerComputer.DefendStates;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.TeamComputer
{
    /// <summary>
    ///     A team defends the goal before the opponent team. <br />
    /// 
    /// </summary>
    public class DefendTeamState : IState<Team>
    {
        #region IState<Team> Members

        void IState<Team>.enter(Team entity)
        {
            entity.changeAllKickersForWaitDefense();
        }

        void IState<Team>.execute(Team entity)
        {
            Ball ball = entity.getPitch().getBall();
            Vector3D ballPosition = ball.getPosition();

            // A speed whose integer value is 0 on the team's own side makes the team prepare to
            // attack.
            if (entity.isBallOnMySide() && (int)ball.getSpeed() == 0)
            {
                entity.getFSM().changeState(new PrepareForAttackTeamState());
                return;
            }
            if ((int)ball.getSpeed() > 1 && entity.isBallBehindFirstStick())
            {
                entity.getFSM().changeState(new RevertDefendTeamState());
                return;
            }

            if (ball.getSpeed() == Ball.Speed.fastRight)
            {
                double stickXPosition;
                // A ball x greater than the right stick's x uses the right stick's line for the
                // prediction; any other x uses the left stick's line.
                if (ballPosition.getX() > entity.getStickRight().getPosX())
                {
                    stickXPosition = entity.getStickRight().getPosX();
                }
                else
                {
                    stickXPosition = entity.getStickLeft().getPosX();
                }
                double ballFutureZPosition = entity.ballFutureZPosition(stickXPosition);
                Kicker kicker = entity.getKickerAtZonePos(stickXPosition, ballFutureZPosition);

                // With no kicker at the predicted spot, the frame ends here and the
                // supporting-position update is skipped too.
                if (kicker == null)
                {
                    MyLog.info("ERROR: spatna situace, ktera by nemela nastat.");
                    return;
                }
                Vector3D target = kicker.getSteering().getTarget();
                // The target is only rewritten when there is none, or when the predicted z falls
                // outside the range that Interval.isInOpenRange tests around the current target z
                // with CHANGE_DEFEND_POSITION_RANGE.
                if (target == null || !Interval.isInOpenRange(ballFutureZPosition, target.getZ(), Params.CHANGE_DEFEND_POSITION_RANGE))
                {

                    // A kicker newly sent to defend first has its stick mate switched to
                    // WaitDefendState. It then gets a target at its own x, the bottom steering
                    // height and the predicted z, before entering DefendState.
                    if (kicker.getFSM().getPCurrentState() is DefendState == false)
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
                        // A kicker already defending keeps its state and its target's x and y;
                        // only z follows the new prediction.
                        Vector3D oldTarget = kicker.getSteering().getTarget();
                        kicker.getSteering()
                            .setTarget(new Vector3D(oldTarget.getX(), oldTarget.getY(), ballFutureZPosition));
                    }
                }
            }
            else
            {
                /* other team is attacking */
                if (entity.isBallBehindFirstStick() && entity.getPSupportingKicker() != null
                    && !(entity.getPSupportingKicker().getFSM().getPCurrentState() is FollowBallState))
                {
                    // The type check keeps the supporting kicker's FollowBallState from being left
                    // and re-entered every frame.
                    entity.getPSupportingKicker().getFSM().changeState(new FollowBallState());
                }
            }
            /* both defend and attack */
            entity.determineBestSupportingPosition();
        }

        void IState<Team>.exit(Team entity)
        {
        }

        #endregion
    }
}
