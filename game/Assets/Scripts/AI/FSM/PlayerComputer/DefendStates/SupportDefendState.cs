using System;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.DefendStates {
    /// <summary>
    /// Moves to the team's support spot, then hands control back when it is reached in Z.
    /// </summary>
    public class SupportDefendState :IState<Kicker> {
        public SupportDefendState() {
        }

        public void enter(Kicker entity) {
            entity.getSteering().setSpeed(new StickVector(entity.getSkill().getSupportDefendShift(), entity.getSkill().getSupportDefendRotate()));
            entity.getSteering().setSeekOn();
            entity.getSteering().setTargetLevelOn();
        }

        public void execute(Kicker entity) {
            Vector3D nextSpot = entity.getTeam().getSupportSpot(); // Vektor anfragen der meine Supportposition angibt
            // Only retarget and retake control when the spot changed, so control is not requested
            // every frame.
            if (!(nextSpot.Equals(entity.getSteering().getTarget()))) // falls noch nicht da hin navigiert werden soll
 {
                entity.getSteering().setTarget(nextSpot);
                entity.requestControll();
            } else {
                if (entity.atZTarget()) // falls das Ziel erreicht wurde, dann übernimmt Reaction, das Problem ist, dass wenn SeekOn von Reaction und Support fällt und danach nur SeekOff kommt, dann seekt er gar nicht mehr, obwohl vorher von reaction geseekt wurde, drum controls zurückgegeben da reaction eh gerade FollowingState ist
 {
                    entity.returnControll();
                }
            }
        }

        public void exit(Kicker entity) {
            entity.getSteering().setSeekOff();
            entity.getSteering().setTargetLevelOff();
        }
    }
}
