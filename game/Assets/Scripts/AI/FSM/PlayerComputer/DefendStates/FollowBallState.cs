using System;
using Assets.Scripts.Global;
using Assets.Scripts.Model;
using Assets.Scripts.Steering;
using Assets.Scripts.Utils;

namespace Assets.Scripts.AI.FSM.PlayerComputer.DefendStates {
    /// <summary>
    /// Follows the ball in Z while it is in sight, and registers as the team's blocking figure.
    /// </summary>
    public class FollowBallState :IState<Kicker> {
        public bool bTriggerOn;
        
        public FollowBallState() {
        }

        public void enter(Kicker entity) {
            entity.requestControll();
            // Clear the marker first so an old contact does not set the trigger at once.
            entity.getTeam().getPitch().nullCollisionObject();
            entity.getTeam().setPCollisionCallbackReceiver(entity); // Footballdirigent, falls bTriggerOn-Mechanismus implementiert wird
            entity.getTeam().setPBlockingKicker(entity);
            entity.getSteering().setSeekOnBallOn(); // (lenkung) Zielposition -> zB 10px rechts vom Ball (kommt auf dreiecken am Ball an...)
            entity.getSteering().setTargetLevelOn(); // (lenkung) Gerade zum Ziel wählen
            double myX = entity.getPosition().getX(); // Manager-Pos X
            double xSign = Math.Sign(entity.getBallPosition().getX() - myX); // Ball links/rechts vom Stab? (-1 links, 1 rechts)
            Vector3D target =                           // Vektor: Stab der auf die Ballposition fährt, also innerhalb der Stabhöhen
                entity.getStick().getBallAvoidanceVector(entity.getBallPosition().getZ(), xSign);
            // ZRELATIVE to the ball keeps the target moving with the ball's Z.
            entity.getSteering().setTarget(target, TargetMode.ZRELATIVE, entity.getBall());
            // Kick- bzw.Koordinatensystem (1, 1) ist diagonal nach unten rechts ausgerichtet
            // Linker Stab: Manager ist "Links vom Ball": Manager soll dementsprechend nach oben links fahren, Math.Sign(-1.43...) -> -1
            // Rechter Stab: Manager ist "Rechts vom Ball": Manager soll nach unten rechts fahren
            if (xSign > 0) { // Manager soll bei x positivem Ball runter fahren
                // Rotation direction depends on which side the ball lies; shift speed is the same
                // either way.
                entity.getSteering().setSpeed(new StickVector(entity.getSkill().getFollowBallShift(), entity.getSkill().getFollowBallRotate()));
            } else {
                entity.getSteering().setSpeed(new StickVector(entity.getSkill().getFollowBallShift(), entity.getSkill().getRevertFollowBallRotate()));
            }

            bTriggerOn = false;
        }

        public void execute(Kicker entity) {
            // Losing sight of the ball ends following even before any touch.
            if (!entity.isBallInSight()) {
                entity.getFSM().changeState(new WaitDefendState());
                return;
            } else {
                if (bTriggerOn && !entity.isBallInside()) {
                    entity.getFSM().changeState(new WaitDefendState());
                    return; // Übergangsbetrachtung für Abkippen um einzelne Frame zu vermeiden wo noch nicht recht bWaitForImpactOn wegen Warten auf onCollision-Footballdirigent
                }
            }

            if (entity.getTeam().getPitch().getCollisionObject() == entity.getStrId()) { // Aktion erfolgt bereits durch Footballdirigent
                entity.getSteering().setTargetLevelOff();
                bTriggerOn = true; // jetzt beginnt er auf den Ball zu starren, wenn er `rüberfliegt, gehts weiter
                return;
            }
        }

        public void exit(Kicker entity) {
            // Unlike DefendState this does not reset the blocking figure set on entry.
            entity.getSteering().setSeekOnBallOff();
            entity.getSteering().setTargetLevelOff();
            entity.getTeam().setPCollisionCallbackReceiver(null);
        }
    }
}
