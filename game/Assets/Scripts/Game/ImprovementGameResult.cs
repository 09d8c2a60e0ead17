/*
 * Stores the outcome of one improvement game. When the outcome is saved, SaveData writes the level
 * and high score to PlayerPrefs, builds a points number from the level, score and time, and
 * submits that number when it beats the stored one. The factory keeps the player's uid, level and
 * league flag, and passes them on with the winner and target level it is given. The factory sets
 * both the computer level and the players' model type to level + 1, and turns test mode on when
 * levelStepper is positive.
 */
namespace Assets.Scripts.Game {
    using UnityEngine;

    public class ImprovementGameResult : IGameResult
    {
        private readonly string uid;
        private readonly Winner winner;
        private readonly int improvement;
        private readonly bool highScoreAchieved;
        private string score;
        private readonly string scoreTime;
        private readonly bool league;

        public ImprovementGameResult(string phpFile, string uid, Winner winner, int improvement, bool highScoreAchieved, string score, string scoreTime, bool league)
        {
            this.uid = uid;
            this.winner = winner;
            this.improvement = improvement;
            this.highScoreAchieved = highScoreAchieved;
            this.score = score;
            this.scoreTime = scoreTime;
            this.league = league;
        }

        string IGameResult.getTextOutput()
        {
            // After a player's win, SaveData has already run, so score reads "0" here.
            return uid + "_improvement_" + winner + "_" + improvement + "_" + score + "_" + league;
        }

		#region IGameResult Members

        void IGameResult.SaveData()
        {
            // A player's win stores the raised level and resets the stored high score to "0"; this
            // also changes the score used for points below.
            if (winner == Winner.player)
            {
                PlayerPrefs.SetInt("level", improvement);
                score = "0";
                PlayerPrefs.SetString("highScore", score);
                PlayerPrefs.SetString("highScoreTime", scoreTime);
            }
            else
            {
                // Other outcomes store the score only if a high score was flagged and the score is
                // not "0".
                if (score != "0" && highScoreAchieved)
                {
                    PlayerPrefs.SetString("highScore", score);
                    PlayerPrefs.SetString("highScoreTime", scoreTime);
                }
            }

            if (highScoreAchieved)
            {
                string pointsTime;

                // A score that is not an integer makes int.Parse throw, and the saving stops here.
                int tempScore = int.Parse(score);
                // scoreTime counts fixed frames, so dividing by the frame rate gives seconds.
                double time = double.Parse(scoreTime) / Assets.Scripts.Global.Params.FIXED_FRAMERATE;
                if (improvement == 0 && tempScore == 0)
                {
                    // Level 0 with a score of 0 earns no time points.
                    pointsTime = "000";
                }
                else
                {
                    // 999 minus the whole seconds, never below 0. For example, 120.7 s gives 879,
                    // and more than 999 s gives 0.
                    pointsTime = System.Math.Max(999 - (int)time, 0) + "";
                }

                Assets.Scripts.Global.MyLog.debug("string: " + improvement + "" + tempScore + ""  + fillEmptyPlaces(pointsTime, 3)+ pointsTime);
				// The digits are joined as text: improvement 3, score 2 and time points "45" give
				// "3" + "2" + "0" + "45", which is 32045. Values too large for an int make
				// int.Parse throw OverflowException.
				int tempPoints = int.Parse(improvement + "" + tempScore + "" +  fillEmptyPlaces(pointsTime, 3)+ pointsTime);
                int oldPoints = PlayerPrefs.GetInt("points", 0);
                // The points are stored and submitted only when they are larger than the stored
                // points, which count as 0 when none are stored.
                if (tempPoints > oldPoints)
                {
                    PlayerPrefs.SetInt("points", tempPoints);
                    KongregateAction.SubmitPoints(tempPoints);
                }
            }
        }

        Winner IGameResult.getWinner()
        {
            return winner;
        }

		#endregion

        /// <summary>
        /// Returns only the zeros needed to bring pointsTime up to max characters; the caller
        /// appends pointsTime itself. A string already max or more characters long gives "".
        /// </summary>
        private string fillEmptyPlaces(string pointsTime, int max)
        {
            string s = string.Empty;
            for (int i = pointsTime.Length; i < max; i++)
            {
                s += "0";
            }
            return s;
        }
    
    }

    class ImprovementGameTypeFactory : IGameTypeFactory
    {
        private readonly string phpFile;
        private readonly string uid;
        private readonly int level;
        private readonly int levelStepper;
        private readonly bool league;

        public ImprovementGameTypeFactory(string phpFile, string uid, int level, int levelStepper, bool league)
        {
            this.phpFile = phpFile;
            this.uid = uid;
            this.level = level;
            this.levelStepper = levelStepper;
            this.league = league;
        }

        #region IGameTypeFactory Members

        IGameResult IGameTypeFactory.createGameResult(Winner winner, int targetLevel, string score, string scoreTime, string results, bool highScoreAchieved, int realLevel)
        {
            // targetLevel becomes the result's improvement, the level that a player's win stores.
            return new ImprovementGameResult(phpFile, uid, winner, targetLevel, highScoreAchieved, score, scoreTime, league);
        }

        Assets.Scripts.Model.ITypeGameAlgorithm IGameTypeFactory.createTypeGameAlgorithm(Assets.Scripts.Model.Pitch pitch)
        {
            return new Assets.Scripts.Model.ImprovementTypeGameAlgorithm(pitch);
        }

        int IGameTypeFactory.getComputerLevel()
        {
            return level + 1;
        }

        int IGameTypeFactory.getPlayersModelType()
        {
            return level + 1;
        }

        bool IGameTypeFactory.getTestMode()
        {
            // Test mode is on whenever levelStepper is positive.
            if (levelStepper > 0)
            {
                return true;
            }

            return false;
        }

		#endregion
    }
}
