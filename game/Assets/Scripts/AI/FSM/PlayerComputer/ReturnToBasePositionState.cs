/*
 * Kicker state that seeks a target set by the caller right after the state change, with
 * target-level steering on, at the stick's maximum shift and rotate speeds. It moves to
 * ReadyToGoState when the kicker reaches the target or when a frame-count timeout runs out, so a
 * blocked kicker cannot hold up the kick-off.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Steering;

namespace Assets.Scripts.AI.FSM.PlayerComputer
{
    /// <summary>
    ///     Return the kicker to the base position for the kickOff() or after a goal. <br />
    /// 
    /// </summary>
    public class ReturnToBasePositionState : IState<Model.Kicker>
    {
        private int counter;

        #region IState<Kicker> Members

        void IState<Model.Kicker>.enter(Model.Kicker entity)
        {
            // Reset on every entry, so each return gets a fresh timeout.
            counter = 0;
            entity.requestControll();
            entity.getSteering().setSeekOn();
            entity.getSteering().setTargetLevelOn();

            entity.getSteering().setSpeed(new StickVector(entity.getStick().getMaxStickShift(), entity.getStick().getMaxStickRotate()));
        }

        void IState<Model.Kicker>.execute(Model.Kicker entity)
        {
            // The post-increment compares the old count. With a rate of 50, the timeout first
            // fires on the 102nd execute call, about two seconds.
            if (entity.atTarget() || counter++ > 2 * Params.FIXED_FRAMERATE)
            {
                entity.getFSM().changeState(new ReadyToGoState());
            }
        }

        void IState<Model.Kicker>.exit(Model.Kicker entity)
        {
            entity.getSteering().setSeekOff();
            entity.getSteering().setTargetLevelOff();
        }

        #endregion
    }
}
