/*
 * Runs one AI step for the red team and keeps the two stick vectors that step produces, for
 * reading through SvResultLeft and SvResultRight.
 */
namespace Assets.Scripts.Global {
    using Assets.Scripts.Model;
    using Assets.Scripts.Steering;

    class AIThread {
        private static int counter;

        private readonly Team teamRed;
        private readonly Team teamBlue;

        private StickVector svResultLeft;
        private StickVector svResultRight;

        public AIThread(Team teamRed, Team teamBlue) {
            this.teamRed = teamRed;
            this.teamBlue = teamBlue;

            // Both results start as fresh StickVector objects so the properties return a value
            // even before the first run.
            svResultLeft = new StickVector();
            svResultRight = new StickVector();
        }

        /// <summary>
        /// teamRed.update() runs before the sticks are asked for their vectors, so each result
        /// reflects this step; counter is static and counts runs of every instance together.
        /// </summary>
        public void run() {
            teamRed.update();
            svResultLeft = teamRed.getStickLeft().update();
            svResultRight = teamRed.getStickRight().update();
            counter++;
        }

        public StickVector SvResultLeft {
            get { return svResultLeft; }
        }

        public StickVector SvResultRight {
            get { return svResultRight; }
        }
    }
}
