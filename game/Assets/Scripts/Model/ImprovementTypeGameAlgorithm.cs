/*
 * Runs a game mode where the blue side plays the red computer side while a ChallengeCounter tracks
 * score, tries and elapsed ticks. The pitch calls initialize first, updateTimeEvent and update
 * during play, and goalScored after goals. gameResult stays null until a side reaches the
 * goals-to-win count or test mode time runs out, so getGameResult returns null while play
 * continues. A player win raises the stored difficulty by one, and the result also reports whether
 * the challenge score beats the stored high score.
 */
using Assets.Scripts.Game;
using Assets.Scripts.Global;

namespace Assets.Scripts.Model
{
    public class ImprovementTypeGameAlgorithm : ITypeGameAlgorithm
    {
        private readonly Pitch pitch;

        private readonly ChallengeCounter challengeCounter;
        private IGameResult gameResult;

        public ImprovementTypeGameAlgorithm(Pitch pitch)
        {
            // Challenge time is 0, so the attempt window expires every tick; that return value is
            // ignored below, and only the total tick count matters here.
            this.challengeCounter = new ChallengeCounter(Params.CHALLENGE_TRIES, 0);
            this.pitch = pitch;
        }
        void ITypeGameAlgorithm.initialize()
        {
            pitch.setTeamBlueInControl();
            pitch.getInfoBoard().showTextStart();
            refreshScore(pitch.getGoalBlue().getINumGoalsScored(), pitch.getGoalRed().getINumGoalsScored());
            pitch.getScoreBoard().backToPlay();
            GuiScript.timeText = "";
        }

        void ITypeGameAlgorithm.goalScored(bool blueScored, bool redScored)
        {
            int goalsBlue = pitch.getGoalBlue().getINumGoalsScored();
            int goalsRed = pitch.getGoalRed().getINumGoalsScored();
            refreshScore(goalsBlue, goalsRed);
            // Blue is put on turn first and overridden only when blueScored is set. If neither
            // flag is set blue keeps the turn; if both are set red is set and then blue again.
            pitch.setTeamBlueOnTurn();
            if (blueScored)
            {
                challengeCounter.scoreUp();
                // The return value is ignored, so running out of tries does not end the game.
                challengeCounter.tryDown();
                pitch.setTeamRedOnTurn();
            }
            if (redScored)
            {
                pitch.setTeamBlueOnTurn();
            }
			
            int difficulty = pitch.getPlayerInfo().getLevel();
            string highScoreAttempt = goalsBlue + ":" + goalsRed;
            // Passed only on a player win; a computer win keeps the current difficulty.
            int difficultyIfWon = difficulty + 1;
			

            // Blue is checked first, so blue wins if both reach the target at once.
            if (goalsBlue >= pitch.getGoalsToWin())
            {
                pitch.getInfoBoard().showTextPlayerWin();
                gameResult = pitch.getGameTypeFactory().createGameResult(Winner.player, difficultyIfWon, challengeCounter.getScore() + "", challengeCounter.getTimeScore() + "", challengeCounter.getResults() + "", newHighScoreAchieved(pitch.getPlayerInfo().getHighScore(), pitch.getPlayerInfo().getHighScoreTime()), difficulty);
            }
            else if (goalsRed >= pitch.getGoalsToWin())
            {
                pitch.getInfoBoard().showTextComputerWin();
                gameResult = pitch.getGameTypeFactory().createGameResult(Winner.computer, difficulty, challengeCounter.getScore() + "", challengeCounter.getTimeScore() + "", challengeCounter.getResults() + "", newHighScoreAchieved(pitch.getPlayerInfo().getHighScore(), pitch.getPlayerInfo().getHighScoreTime()), difficulty);
            }
            else
            {
                pitch.prepareForKickOff(pitch.getTeamOnTurn(), Ball.Event.GOAL);
            }
        }

        void ITypeGameAlgorithm.prepareForKickOff(Team team, Ball.Event ballEvent)
        {
            pitch.setGameOn(true);
            pitch.setTeamOnTurn(team);
            // Puts the red team's state machine into kick-off preparation for the given event.
            pitch.getTeamRed().getFSM().changeState(new AI.FSM.TeamComputer.PrepareForKickOffTeamState(ballEvent));
        }

        bool ITypeGameAlgorithm.updateTimeEvent()
        {
            challengeCounter.updateTime();
			
            // Ticks are turned into seconds through FIXED_FRAMERATE, and the test ends once at
            // least TEST_MODE_TIME + 1 seconds have passed; gameResult is rebuilt on each later
            // tick.
            if (pitch.getTestMode() && (challengeCounter.getTimeTotal() / Params.FIXED_FRAMERATE >= Params.TEST_MODE_TIME + 1))
            {
                pitch.getInfoBoard().showTextTestModeEnds();
                // No winner, difficulty 0, empty per-try results and no high score.
                gameResult = pitch.getGameTypeFactory().createGameResult(Winner.none, 0, challengeCounter.getScore() + "", challengeCounter.getTimeScore() + "", "", false, 0);
            }
            return true;
        }

        IGameResult ITypeGameAlgorithm.getGameResult()
        {
            return gameResult;
        }

        void ITypeGameAlgorithm.update()
        {
            // Shows elapsed ticks converted to seconds.
            GuiScript.timeText = (challengeCounter.getTimeTotal() / Params.FIXED_FRAMERATE) + "s";
        }

        private void refreshScore(int blueGoalsScored, int redGoalsScored)
        {
            pitch.getScoreBoard().update(blueGoalsScored, redGoalsScored);
        }

        /// <summary>
        /// A higher score wins outright. With equal scores, an earlier score stamp wins: stored 5
        /// at tick 300 against new 5 at tick 280 gives true. Equal score and tick give false.
        /// </summary>
        private bool newHighScoreAchieved(int highScore, int highScoreTime)
        {
            int newHighScore = challengeCounter.getScore();
            int newHighScoreTime = challengeCounter.getTimeScore();
            if (newHighScore > highScore)
            {
                return true;
            }
            else
            {
                if (newHighScore < highScore)
                {
                    return false;
                }
                else
                {
                    if (newHighScoreTime < highScoreTime)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
