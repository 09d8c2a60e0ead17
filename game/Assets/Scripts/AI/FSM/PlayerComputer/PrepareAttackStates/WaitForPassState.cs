/*
 * Kicker state that seeks a point on the kicker's own stick line, at the bottom steering height
 * and level with the ball's z, moving at the skill's wait-for-pass speeds. Once the kicker reaches
 * that point it gives control back and switches to WaitPrepareState. Exit turns seek and
 * target-level steering off but leaves the target in place.
 */
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;

namespace Assets.Scripts.AI.FSM.PlayerComputer.PrepareAttackStates
{
    /// <summary>
    ///     Waits in certain position for another kicker on the team to give a
    ///     pass. <br />
    /// 
    /// </summary>
    public class WaitForPassState : IState<Kicker>
    {
        #region IState<Kicker> Members

        void IState<Kicker>.enter(Kicker entity)
        {
            entity.requestControll();

            entity.getSteering().setSeekOn();
            entity.getSteering().setTargetLevelOn();
            entity.getSteering().setTarget(
                new Vector3D(entity.getStick().getPosX(), entity.getSteerBottomYVertical(), entity.getBallPosition().getZ()),
                TargetMode.ZRELATIVE, entity.getBall());

            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getWaitForPassShift(), entity.getSkill().getWaitForPassRotate()));
        }

        void IState<Kicker>.execute(Kicker entity)
        {
            if (entity.atTarget())
            {
                // Control taken in enter is given back here, before the change to
                // WaitPrepareState.
                entity.returnControll();
                entity.getFSM().changeState(new WaitPrepareState());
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
