/*
 * Kicker state that moves the kicker to a point offset in z from the ball and then restores the
 * state the machine held before. Enter aims the seek target at the ball's x and y, and sets the
 * kicker to the skill's clamp-ball speeds. Execute reverts once the target is reached; that
 * re-runs the previous state's enter through changeState.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;

namespace Assets.Scripts.AI.FSM.PlayerComputer
{
    public class StuckedUnderState : IState<Kicker>
    {
        #region IState<Kicker> Members

        void IState<Kicker>.enter(Kicker entity)
        {
            entity.requestControll();

            entity.getSteering().setSeekOn();
            entity.getSteering().setTargetLevelOn();

            Vector3D ballPosition = entity.getBallPosition();
            var ballProperties = entity.getTeam().getPitch().getBall().getProperties();
            double direction;
            // A ball in the zone's upper half gives direction +1, so the target z is larger than
            // the ball's; otherwise it is smaller.
            if (entity.getZone().isInUpperHalf(ballPosition.getZ()))
            {
                direction = 1;
            }
            else
            {
                direction = -1;
            }
            // The offset is three times the first ball property. For example, ball z 4 with
            // property 0.5 in the upper half gives 4 + 1.5 = 5.5.
            double zTarget = ballPosition.getZ() + (direction * 3 * ballProperties[0]);

            entity.getSteering().setTarget(new Vector3D(ballPosition.getX(), ballPosition.getY(), zTarget));

            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getClampBallShift(), entity.getSkill().getClampBallRotate()));
        }

        void IState<Kicker>.execute(Kicker entity)
        {
            if (entity.atTarget())
            {
                entity.getFSM().revertToPreviousState();
            }
        }

        void IState<Kicker>.exit(Kicker entity)
        {
            entity.getSteering().setSeekOff();
            entity.getSteering().setTargetLevelOff();
        }

        #endregion
    }
}
