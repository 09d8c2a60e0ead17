using System;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.DefendStates {
    /// <summary>
    /// Blocks the ball with the rod; hands back to WaitDefendState once the ball has passed or
    /// stopped.
    /// </summary>
    public class DefendState :IState<Kicker> {
        public bool bTriggerOn;

        public DefendState() {
        }

        public void enter(Kicker entity) {
            entity.requestControll();
            entity.getTeam().setPCollisionCallbackReceiver(entity); // Footballdirigent, falls bTriggerOn-Mechanismus implementiert wird
            entity.getSteering().setCatchBallOn(); // (lenkung) Spielerposition so wählen, dass Ball am Stab abprallt
            entity.getSteering().setTargetLevelOn(); // (lenkung) Gerade zum Ziel wählen
            double myX = entity.getPosition().getX(); // Manager-Pos X
            // Sign of the ball's X relative to the figure; 0 when level, which takes the reverted
            // rotation branch below.
            double xSign = Math.Sign(entity.getBallPosition().getX() - myX); // Ball links/rechts vom Stab? (-1 links, 1 rechts)
            Vector3D target =                           // Vektor: Stab der auf die Ballposition fährt, also innerhalb der Stabhöhen
                entity.getStick().getBallAvoidanceVector(entity.getSteering().getTarget().getZ(), xSign);
            entity.getSteering().setTarget(target);
            // Kick- bzw.Koordinatensystem (1, 1) ist diagonal nach unten rechts ausgerichtet
            // Linker Stab: Manager ist "Links vom Ball": Manager soll dementsprechend nach oben links fahren, Math.Sign(-1.43...) -> -1
            // Rechter Stab: Manager ist "Rechts vom Ball": Manager soll nach unten rechts fahren

            if (xSign > 0) {
                entity.getSteering().changeRotateSpeed(entity.getSkill().getDefendRotate());
            } else {
                entity.getSteering().changeRotateSpeed(entity.getSkill().getRevertDefendRotate());
            }

            // Reset every entry; set only once this figure has touched the ball.
            bTriggerOn = false;
        }

        public void execute(Kicker entity) {
            double ballX = entity.getBallPosition().getX();
            Ball.Speed ballSpeed = entity.getTeam().getPitch().getBall().getSpeed();

            // After a touch, wait for the ball to leave the zone before handing over, so the state
            // does not flicker back within a frame.
            if (bTriggerOn && !entity.isBallInside()) {
                entity.getFSM().changeState(new WaitDefendState());
                return; // Übergangsbetrachtung für Abkippen um einzelne Frame zu vermeiden wo noch nicht recht bWaitForImpactOn wegen Warten auf onCollision-Footballdirigent
            } else {
                // irgendein Ball von links an den rechten Stab oder von rechts an den linken Stab
                if ((((int)ballSpeed >= -1) && (entity.getStick().isInFront( ballX))) || ((entity.getStick().isBehind(ballX) &&((int)ballSpeed <= 1)) && ((int)ballSpeed >= -1))) {
                    entity.getFSM().changeState(new WaitDefendState());
                    // The partner stops blocking too, but not when the lookup returns this figure
                    // itself.
                    Kicker partnerKicker = entity.getTeam().getStickRightKickerAtZoneHorizont(entity.getBallPosition().getZ());
                    
                    if (partnerKicker != null && !(entity.Equals(partnerKicker))) { // dann hinter 
                        partnerKicker.getFSM().changeState(new WaitDefendState());
                    }
                }

            

                if (entity.getTeam().getPitch().getCollisionObject() == entity.getStrId()) { // Aktion erfolgt bereits durch Footballdirigent
                    entity.getSteering().setTargetLevelOff();
                    bTriggerOn = true; // jetzt beginnt er auf den Ball zu starren, wenn er `rüberfliegt, gehts weiter
                    return;
                }
            }
        }

        public void exit(Kicker entity) {
            entity.getTeam().setPCollisionCallbackReceiver(null);
            entity.getSteering().setCatchBallOff();
            entity.getSteering().setTargetLevelOff();
        }
    }
}
