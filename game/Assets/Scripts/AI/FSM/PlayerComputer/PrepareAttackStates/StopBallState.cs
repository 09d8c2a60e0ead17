/*
 * Kicker state that drives the kicker with seek and target-level steering at the skill's stop-ball
 * shift and rotate speeds. Enter sets no target, so the kicker heads for whatever target the
 * steering already holds. The state lasts until the ball is no longer inside the kicker or the
 * target is reached, then hands over to WaitPrepareState.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates
{
    /// <summary>
    ///     St on the ball or prepare it in a position, which should allow a
    ///     faster kick. <br />
    /// 
    /// </summary>
    public class StopBallState : IState<Kicker>
    {
        #region IState<Kicker> Members

        void IState<Kicker>.enter(Kicker entity)
        {
            entity.requestControll();

            entity.getSteering().setTargetLevelOn();
            entity.getSteering().setSeekOn();

            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getStopBallShift(), entity.getSkill().getStopBallRotate()));
        }

        void IState<Kicker>.execute(Kicker entity)
        {
            if (!entity.isBallInside() || entity.atTarget())
            {
                entity.getFSM().changeState(new WaitPrepareState());
                return;
            }
        }

        void IState<Kicker>.exit(Kicker entity)
        {
            entity.getSteering().setTargetLevelOff();
            entity.getSteering().setSeekOff();
            // Targets are cleared on exit, so any later state must set its own target after this
            // one is left.
            entity.getSteering().clearTargets();
        }

        #endregion
    }
}
